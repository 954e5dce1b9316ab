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
    /// Shows current health and the powers (showHealth); none on a creature without a bar.
    /// </summary>
    public healthBarManager healthBar;

    /// <summary>
    /// notify is passed false for follow-up powers granted from skill.onAppliedPowerTo, so that
    /// callback does not run again for them. A power already held gains the new stacks.
    /// </summary>
    public virtual void applyPower(power p, bool notify = true)
    {
        foreach (power held in powers)
        {
            if (held.id == p.id)
            {
                held.stacks += p.stacks;
                showHealth();
                return;
            }
        }
        powers.Add(p);
        showHealth();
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

    /// <summary>
    /// Up to its health.
    /// </summary>
    public virtual void heal(float amount)
    {
        currentHealth = Mathf.Min(health, currentHealth + amount);
        showHealth();
    }

    public void showHealth()
    {
        if (healthBar != null)
        {
            healthBar.setHealthBar(health > 0 ? currentHealth / health : 0, powers);
        }
    }
}
