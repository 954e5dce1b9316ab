using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Extra effects carried by one attack, made by runic.getAttackModifier() and edited by skills.
/// Every field starts neutral: multipliers 1, counters and slots 0, no powers.
/// </summary>
[System.Serializable]
public class attackmodifier
{
    /// <summary>
    /// Damage per distance: each 3.5 units travelled adds (dpm - 1) of the damage; 1 = none.
    /// </summary>
    public float dpm = 1f;
    public float rewardMult = 1f;
    public float scaleMult = 1f;
    public float percentageDamage = 0f;
    public float explodeOnBurntTarget = 0f;
    public int bounceOnBurntTarget = 0;
    /// <summary>
    /// Shots orbit this object when set; null = no orbiting.
    /// </summary>
    public GameObject rotateFrom = null;
    /// <summary>
    /// Slot 0 is the crit chance in percent.
    /// </summary>
    public float[] specialAttackChance = new float[6];
    /// <summary>
    /// Slot 0 is the crit factor in percent.
    /// </summary>
    public float[] specialAttackFactor = new float[6];
    /// <summary>
    /// Slots: 0 crit factor floor in percent, 2 bounces, 4 explosion radius, 5 knock-back
    /// (10 or more is strong); 1 and 3 are set by skills.
    /// </summary>
    public float[] specialAttackGrantee = new float[6];
    public List<power> powerApplied = new List<power>();

    /// <summary>
    /// The arrays and the power list are copied, so using up bounces on the copy leaves this one
    /// untouched; the powers themselves are shared.
    /// </summary>
    public attackmodifier makecopy()
    {
        attackmodifier copy = (attackmodifier)MemberwiseClone();
        copy.specialAttackChance = (float[])specialAttackChance.Clone();
        copy.specialAttackFactor = (float[])specialAttackFactor.Clone();
        copy.specialAttackGrantee = (float[])specialAttackGrantee.Clone();
        copy.powerApplied = new List<power>(powerApplied);
        return copy;
    }
}
