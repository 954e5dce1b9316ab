using UnityEngine;

/// <summary>
/// A buff or debuff on a creature, counted in stacks. Subclasses set their id (the string that
/// hasPower, findPowerByStr and removePowerByStr look for) and isDebuff in Awake.
/// </summary>
public class power : ScriptableObject
{
    public int stacks = 1;
    /// <summary>
    /// The runic that granted it.
    /// </summary>
    public runic source;
    public string id = "";
    /// <summary>
    /// True for the atlas's negative pool; a shot lands a debuff on an enemy as is and a buff
    /// only as its mirror (healing shots the other way round).
    /// </summary>
    public bool isDebuff = false;
    public Sprite powerSprite;

    /// <summary>
    /// Stacks granted when sized from the owner's attack.
    /// </summary>
    public virtual int defaultStacks(float attack)
    {
        return 1;
    }

    /// <summary>
    /// A new power of the same type with the same field values.
    /// </summary>
    public virtual power makecopy()
    {
        return Instantiate(this);
    }

    /// <summary>
    /// The counterpart for the other side, or null when there is none.
    /// </summary>
    public virtual power mirror()
    {
        return null;
    }

    public virtual Color getPowerIndicatorColor()
    {
        return Color.white;
    }
}
