using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A class or race shared by runics. The board keeps one copy per kind (playerManager.kindsList,
/// keyed by kindID), counting the distinct runics of that kind; its level gives the bonuses.
/// </summary>
public class abstractKind : ScriptableObject, visible
{
    /// <summary>
    /// Equal to the class name, which is the key in runicsAtlas.kindsAtlas; set in Awake.
    /// </summary>
    public string kindID = "";
    public int kindLevel = 0;
    /// <summary>
    /// Indexed by kindLevel, level 0 included.
    /// </summary>
    public float[] xAmount = { 1f, 1f, 1f, 1f };
    public HashSet<string> uniqueRunicIDs = new HashSet<string>();
    public abstractNode relatedKindNode;

    public void incrementCount()
    {

    }

    public virtual void calculateKindLevel()
    {

    }

    public virtual void endOfSecond()
    {

    }

    public virtual float getStatsBonus(int statIndex)
    {
        return 0;
    }

    public virtual float getStatsMult(int statIndex)
    {
        return 1;
    }

    public virtual float getHaste()
    {
        return 0;
    }

    public virtual float[] calcGlobalStatsBonus(float[] stats)
    {
        return stats;
    }

    public virtual float[] calcSpecialAttackChance(float[] chance)
    {
        return chance;
    }

    public virtual float[] calcSpecialAttackFactor(float[] factor)
    {
        return factor;
    }

    public virtual float calculateOverhealAmount(float amount)
    {
        return amount;
    }

    /// <summary>
    /// The ability this kind unlocks at its level, or null.
    /// </summary>
    public virtual AbilityBonusData getCorrespondingAbilityData()
    {
        return null;
    }

    /// <summary>
    /// A new kind of the same type with the same field values.
    /// </summary>
    public abstractKind makecopy()
    {
        return Instantiate(this);
    }

    public GameObject getIcon(Vector3 targetPosition, Transform parent)
    {
        return null;
    }
}
