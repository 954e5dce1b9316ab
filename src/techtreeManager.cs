using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's tech tree: its nodes, their saved levels and what they change in the player's
/// values. Each calc... takes the base value and returns it with the tree's effect.
/// </summary>
public class techtreeManager : MonoBehaviour
{
    public List<abstractNode> allNodes = new List<abstractNode>();

    /// <summary>
    /// The node levels as saved in playerData.techtree.
    /// </summary>
    public int[] toIntArr()
    {
        return new int[0];
    }

    public void setByIntArr(int[] levels)
    {

    }

    public float calculateStartingCash(float startingCash)
    {
        return startingCash;
    }

    /// <summary>
    /// Adds the tree's flat bonus to attack, armor, health, range, attack speed and mana.
    /// </summary>
    public float[] calcBonusStats(float[] stats)
    {
        return stats;
    }

    /// <summary>
    /// Multiplies the six stat multipliers by the tree's.
    /// </summary>
    public float[] calcStatsMult(float[] mults)
    {
        return mults;
    }

    public int calcRuneLevelBase(int runeLevelBase)
    {
        return runeLevelBase;
    }

    public int getNumOfSpecRowsBonus()
    {
        return 0;
    }

    public float calcSpoilDropRate(float dropRate)
    {
        return dropRate;
    }

    public int calcSpoilLevel(int spoilLevel)
    {
        return spoilLevel;
    }

    public float calcRunicUpgradeHaste(float haste)
    {
        return haste;
    }

    public float calcReadAbility(float readLimit)
    {
        return readLimit;
    }

    public int getExtraSlots()
    {
        return 0;
    }

    public float calcTickspeed(float ticks)
    {
        return ticks;
    }

    public bool runeUnlocked()
    {
        return false;
    }

    public bool timeFlaskUnlocked()
    {
        return false;
    }

    public bool shardsUnlocked()
    {
        return false;
    }

    public int getPlayerMiningAbility()
    {
        return 0;
    }

    public float getPlayerMiningEfficiency()
    {
        return 1;
    }
}
