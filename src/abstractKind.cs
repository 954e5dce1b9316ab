using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A class or race shared by runics. The board keeps one copy per kind (playerManager.kindsList,
/// keyed by kindID), counting the distinct runics of that kind; its level gives the bonuses.
/// Each kind gives its effect only at level 1 or more; level 0 (a single runic) gives nothing.
/// </summary>
public class abstractKind : ScriptableObject, visible
{
    /// <summary>
    /// Equal to the class name, which is the key in runicsAtlas.kindsAtlas; set in Awake.
    /// </summary>
    public string kindID = "";
    public int kindLevel = 0;
    /// <summary>
    /// The kind's main number, indexed by kindLevel, level 0 included.
    /// </summary>
    public float[] xAmount = { 1f, 1f, 1f, 1f };
    /// <summary>
    /// A second number for kinds with two effects, indexed like xAmount.
    /// </summary>
    public float[] yAmount = { 0f, 0f, 0f, 0f };
    /// <summary>
    /// How many different runics of the kind on the board reach level 1, 2 and 3; two give
    /// level 1. xAmount and yAmount need one entry more than this.
    /// </summary>
    public int[] levelThresholds = { 2, 4, 6 };
    /// <summary>
    /// Different runics (by runicID) of this kind on the board.
    /// </summary>
    public int count = 0;
    public HashSet<string> uniqueRunicIDs = new HashSet<string>();
    public abstractNode relatedKindNode;

    public void incrementCount()
    {
        count++;
    }

    /// <summary>
    /// The highest level whose threshold count reaches; e.g. with { 2, 4, 6 }, 5 runics give 2.
    /// </summary>
    public virtual void calculateKindLevel()
    {
        kindLevel = 0;
        for (int i = 0; i < levelThresholds.Length; i++)
        {
            if (count >= levelThresholds[i])
            {
                kindLevel = i + 1;
            }
        }
    }

    /// <summary>
    /// Called once a second in battle.
    /// </summary>
    public virtual void endOfSecond()
    {

    }

    /// <summary>
    /// Added to a stat of each runic of this kind; statIndex is attack, armor, health, range,
    /// attack speed, mana (0 to 5).
    /// </summary>
    public virtual float getStatsBonus(int statIndex)
    {
        return 0;
    }

    /// <summary>
    /// Multiplies a stat of each runic of this kind; same indices as getStatsBonus.
    /// </summary>
    public virtual float getStatsMult(int statIndex)
    {
        return 1;
    }

    /// <summary>
    /// Extra speed for the runics of this kind, as a fraction (0.2 = 20% faster).
    /// </summary>
    public virtual float getHaste()
    {
        return 0;
    }

    /// <summary>
    /// Adds to the flat stats every runic gets, whatever its kinds; same indices as getStatsBonus.
    /// </summary>
    public virtual float[] calcGlobalStatsBonus(float[] stats)
    {
        return stats;
    }

    /// <summary>
    /// Slot 0 is the crit chance in percent of the runics of this kind.
    /// </summary>
    public virtual float[] calcSpecialAttackChance(float[] chance)
    {
        return chance;
    }

    /// <summary>
    /// Slot 0 is the crit factor in percent of the runics of this kind.
    /// </summary>
    public virtual float[] calcSpecialAttackFactor(float[] factor)
    {
        return factor;
    }

    /// <summary>
    /// amount is how far above its health a runic may be healed, as a multiple of its health
    /// (1 = no overheal).
    /// </summary>
    public virtual float calculateOverhealAmount(float amount)
    {
        return amount;
    }

    /// <summary>
    /// The ability this kind unlocks at its level, or null. A new object each call, since
    /// playerManager.refreshOwnedAbilities adds card-pack levels to it.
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

    /// <summary>
    /// Returns null when the icon prefab failed to load.
    /// </summary>
    public GameObject getIcon(Vector3 targetPosition, Transform parent)
    {
        GameObject iconPrefab = Resources.Load("UIResources/icon") as GameObject;
        if (iconPrefab == null)
        {
            return null;
        }
        GameObject created = Instantiate(iconPrefab, targetPosition, Quaternion.identity, parent);
        created.GetComponent<iconManager>().setIconInfo(this);
        return created;
    }
}
