using System.Collections;
using UnityEngine;

/// <summary>
/// What runics, enemies and puppets share: maximum and current health and the powers on them.
/// Bullets treat all three alike through this type.
/// </summary>
public class creature : placeableObject
{
    public float health = 10;
    public float currentHealth = 10;
    /// <summary>
    /// The powers on this creature; healthBarManager.setHealthBar draws one icon per entry.
    /// </summary>
    public ArrayList powers = new ArrayList();

    /// <summary>
    /// notify is passed false for follow-up powers granted from skill.onAppliedPowerTo, so that
    /// callback does not run again for them.
    /// </summary>
    public virtual void applyPower(power p, bool notify = true)
    {

    }

    public bool hasPower(string id)
    {
        foreach (power p in powers)
        {
            if (p.id == id)
            {
                return true;
            }
        }
        return false;
    }

    public virtual void heal(float amount)
    {

    }
}
