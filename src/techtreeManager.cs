using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's tech tree: its nodes, their saved levels and what they change in the player's
/// values. Each calc... takes the base value and returns it with the tree's effect; each effect
/// comes from the node of that key (textCNS.json node_descriptions).
/// </summary>
public class techtreeManager : MonoBehaviour
{
    /// <summary>
    /// In the order of playerData.techtree.
    /// </summary>
    public List<abstractNode> allNodes = new List<abstractNode>();

    /// <summary>
    /// The stats in the order of calcBonusStats and calcStatsMult; the node keys are these names
    /// followed by "Bonus" or "Mult".
    /// </summary>
    static readonly string[] statNames = { "attack", "armor", "health", "range", "attackSpeed", "mana" };

    abstractNode node(string key)
    {
        foreach (abstractNode n in allNodes)
        {
            if (n.key == key)
            {
                return n;
            }
        }
        return null;
    }

    float amount(string key)
    {
        return node(key).getAAmount();
    }

    /// <summary>
    /// The node levels as saved in playerData.techtree.
    /// </summary>
    public int[] toIntArr()
    {
        int[] levels = new int[allNodes.Count];
        for (int i = 0; i < allNodes.Count; i++)
        {
            levels[i] = allNodes[i].level;
        }
        return levels;
    }

    /// <summary>
    /// Sets the saved levels (a missing entry leaves its node at 0). The tree is loaded before any
    /// battle, so each kind is tied here to its node ("kind" + kindID) for its XP bonus.
    /// </summary>
    public void setByIntArr(int[] levels)
    {
        for (int i = 0; levels != null && i < levels.Length && i < allNodes.Count; i++)
        {
            allNodes[i].level = levels[i];
        }
        foreach (DictionaryEntry k in GameObject.Find("atlasManager").GetComponent<runicsAtlas>().kindsAtlas)
        {
            ((abstractKind)k.Value).relatedKindNode = node("kind" + k.Key);
        }
    }

    public float calculateStartingCash(float startingCash)
    {
        return startingCash + amount("startingCash");
    }

    /// <summary>
    /// Adds the tree's flat bonus to attack, armor, health, range, attack speed and mana.
    /// </summary>
    public float[] calcBonusStats(float[] stats)
    {
        for (int i = 0; i < statNames.Length; i++)
        {
            stats[i] += amount(statNames[i] + "Bonus");
        }
        return stats;
    }

    /// <summary>
    /// Multiplies the six stat multipliers by the tree's; no node multiplies mana.
    /// </summary>
    public float[] calcStatsMult(float[] mults)
    {
        for (int i = 0; i < statNames.Length - 1; i++)
        {
            mults[i] *= 1 + amount(statNames[i] + "Mult");
        }
        return mults;
    }

    public int calcRuneLevelBase(int runeLevelBase)
    {
        return runeLevelBase + (int)amount("runeLevel");
    }

    public int getNumOfSpecRowsBonus()
    {
        return (int)amount("specRows");
    }

    public float calcSpoilDropRate(float dropRate)
    {
        return dropRate * (1 + amount("spoilDropRate"));
    }

    public int calcSpoilLevel(int spoilLevel)
    {
        return spoilLevel + (int)amount("spoilLevel");
    }

    public float calcRunicUpgradeHaste(float haste)
    {
        return haste * (1 + amount("upgradeHaste"));
    }

    public float calcReadAbility(float readLimit)
    {
        return readLimit + amount("readLimit");
    }

    public int getExtraSlots()
    {
        return (int)amount("runeSlots");
    }

    /// <summary>
    /// ticks is the seconds per time flask; the tree shortens it.
    /// </summary>
    public float calcTickspeed(float ticks)
    {
        return ticks * (1 - amount("flaskTick"));
    }

    public bool runeUnlocked()
    {
        return amount("unlockRunes") != 0;
    }

    public bool timeFlaskUnlocked()
    {
        return amount("unlockTimeFlask") != 0;
    }

    public bool shardsUnlocked()
    {
        return amount("unlockShards") != 0;
    }

    public int getPlayerMiningAbility()
    {
        return (int)amount("miningAbility");
    }

    public float getPlayerMiningEfficiency()
    {
        return 1 + amount("miningEfficiency");
    }
}
