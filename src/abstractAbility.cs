using UnityEngine;

/// <summary>
/// A player ability unlocked through kinds (AbilityBonusData); skillLevel 0 means not learned.
/// An active one is cast from the ability panel when its cooldown is over; a passive one acts by
/// itself while learned.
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
    /// <summary>
    /// The ability's number by level (index skillLevel - 1); a kind gives level 1 or 2 and a card
    /// pack one more.
    /// </summary>
    public float[] xAmount = new float[3];
    /// <summary>
    /// Seconds between two casts, and the seconds left before the next one (0 = ready).
    /// </summary>
    public float coolDown = 30;
    public float coolDownLeft = 0;

    public virtual void setAbilityData(AbilityBonusData data)
    {
        skillLevel = data.abilityLevel;
    }

    /// <summary>
    /// Called on every refresh of the board's kinds while the ability is supplied.
    /// </summary>
    public virtual void onGainedAbility()
    {

    }

    /// <summary>
    /// Called on every refresh of the board's kinds while the ability is not supplied, and at the
    /// end of a battle.
    /// </summary>
    public virtual void onDisactivate()
    {

    }

    /// <summary>
    /// A new battle: the ability is ready.
    /// </summary>
    public virtual void reset()
    {
        coolDownLeft = 0;
    }

    /// <summary>
    /// Called once a second in battle for learned active abilities, and by the Invoke skill.
    /// </summary>
    public virtual void doCoolDown(float seconds)
    {
        coolDownLeft = Mathf.Max(0, coolDownLeft - seconds);
        show();
    }

    public virtual float getRewardMultiplier(float ret)
    {
        return ret;
    }

    public virtual bool canCast()
    {
        return gameManager.inBattle && casttype != CAST_TYPES.PASSIVE && skillLevel > 0 && coolDownLeft <= 0;
    }

    /// <summary>
    /// Clicking the ability's entry: its effect, then the cooldown starts.
    /// </summary>
    public void cast()
    {
        if (!canCast())
        {
            return;
        }
        activate();
        coolDownLeft = coolDown;
        show();
    }

    protected virtual void activate()
    {

    }

    /// <summary>
    /// Shows the new cooldown in the ability panel.
    /// </summary>
    void show()
    {
        game().GetComponent<uiManager>().updateAbilityDisplayer(player().ownedAbilities);
    }

    protected float amount()
    {
        return xAmount[skillLevel - 1];
    }

    protected static playerManager player()
    {
        return GameObject.Find("implicitPlayer").GetComponent<playerManager>();
    }

    protected static gameManager game()
    {
        return GameObject.Find("gameManager").GetComponent<gameManager>();
    }
}
