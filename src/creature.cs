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
    /// A copy of p is held, so a caller that changes its power afterwards does not change this
    /// one; a power already held gains the new stacks. The skills of the runic that granted it
    /// hear of it (onAppliedPowerTo) unless notify is false, as it is for the follow-up powers
    /// those skills grant.
    /// </summary>
    public virtual void applyPower(power p, bool notify = true)
    {
        foreach (power held in powers)
        {
            if (held.blocks(p))
            {
                return;
            }
        }
        p = p.makecopy();
        power same = findPowerByStr(p.id);
        if (same != null)
        {
            same.merge(p);
        }
        else
        {
            powers.Add(p);
        }
        if (notify && p.source != null)
        {
            foreach (skill s in p.source.skills())
            {
                s.onAppliedPowerTo(p, this);
            }
        }
        showHealth();
    }

    public bool hasPower(string id)
    {
        return findPowerByStr(id) != null;
    }

    public power findPowerByStr(string id)
    {
        foreach (power p in powers)
        {
            if (p.id == id)
            {
                return p;
            }
        }
        return null;
    }

    public void removePowerByStr(string id)
    {
        powers.Remove(findPowerByStr(id));
        showHealth();
    }

    /// <summary>
    /// Once a second its powers act and their stacks fall; spent ones go.
    /// </summary>
    public virtual void endOfSecond()
    {
        foreach (power p in powers.ToArray())
        {
            p.tick(this);
        }
        dropSpentPowers();
    }

    void dropSpentPowers()
    {
        for (int i = powers.Count - 1; i >= 0; i--)
        {
            if (((power)powers[i]).stacks <= 0)
            {
                powers.RemoveAt(i);
            }
        }
        showHealth();
    }

    /// <summary>
    /// A hit it deals, through its powers (weak, focus...).
    /// </summary>
    public virtual float calculateDamageDealt(float damage)
    {
        foreach (power p in powers)
        {
            damage = p.damageDealt(damage);
        }
        return damage;
    }

    /// <summary>
    /// How fast it moves and attacks, from its powers (freeze halves it, stun stops it).
    /// </summary>
    public float pace()
    {
        float pace = 1;
        foreach (power p in powers)
        {
            pace *= p.pace();
        }
        return pace;
    }

    /// <summary>
    /// A hit from source goes through its powers first (armor, vulnerable, absorb...); with no
    /// source (a cost paid, a thorn) it is taken as it is. Returns the health lost; at none left
    /// it dies, crediting source.
    /// </summary>
    public virtual float loseHealth(float amount, creature source = null)
    {
        if (currentHealth <= 0)
        {
            return 0;
        }
        if (source != null)
        {
            foreach (power p in powers.ToArray())
            {
                amount = p.damageTaken(amount, this, source);
            }
            dropSpentPowers();
        }
        amount = Mathf.Clamp(amount, 0, currentHealth);
        currentHealth -= amount;
        showHealth();
        if (currentHealth <= 0)
        {
            die(source);
        }
        return amount;
    }

    protected virtual void die(creature killer)
    {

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
            healthBar.setHealthBar(health > 0 ? currentHealth / health : 0, powers, true);
        }
    }
}
