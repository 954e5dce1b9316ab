using UnityEngine;

/// <summary>
/// A player ability unlocked through kinds (AbilityBonusData); skillLevel 0 means not learned.
/// </summary>
public class abstractAbility : ScriptableObject
{
    public enum CAST_TYPES
    {
        ACTIVE,
        PASSIVE
    }

    /// <summary>
    /// Matches AbilityBonusData.abilityKey and CardPackbonus.buffedAbility.
    /// </summary>
    public string abilityID = "";
    public CAST_TYPES casttype = CAST_TYPES.ACTIVE;
    public int skillLevel = 0;

    public virtual void setAbilityData(AbilityBonusData data)
    {

    }

    public virtual void onGainedAbility()
    {

    }

    public virtual void onDisactivate()
    {

    }

    public virtual void reset()
    {

    }

    /// <summary>
    /// Called once a second in battle for non-passive abilities.
    /// </summary>
    public virtual void doCoolDown(float seconds)
    {

    }

    public virtual float getRewardMultiplier(float ret)
    {
        return ret;
    }
}
