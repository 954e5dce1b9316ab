using UnityEngine;

/// <summary>
/// A buff or debuff on a creature, counted in stacks. Subclasses set their id (the string that
/// hasPower, findPowerByStr and removePowerByStr look for), isDebuff and how their stacks behave in
/// Awake, and override the hooks below for what they do to the creature that holds them. A power
/// whose stacks run out is taken off.
/// </summary>
public class power : ScriptableObject
{
    public int stacks = 1;
    /// <summary>
    /// The runic that granted it: its skills hear of the power landing (onAppliedPowerTo), and
    /// damage over time counts as its damage.
    /// </summary>
    public runic source;
    public string id = "";
    /// <summary>
    /// True for the atlas's negative pool; a shot lands a debuff on an enemy as is and a buff
    /// only as its mirror (healing shots the other way round).
    /// </summary>
    public bool isDebuff = false;
    /// <summary>
    /// How the stacks fall each second: 1 by one (they count seconds), 2 by half (they are an
    /// amount of health, dealt or healed each second: healthPerStack), 0 not at all (used up
    /// otherwise or removed by the skill that gives it).
    /// </summary>
    protected int fall = 1;
    /// <summary>
    /// -1: the holder loses its stacks in health each second; 1: it heals them.
    /// </summary>
    protected int healthPerStack = 0;
    /// <summary>
    /// Stacks per point of attack when sized from an attack (defaultStacks); 0 for powers whose
    /// stacks are seconds, which get 3.
    /// </summary>
    protected float perAttack = 0;
    Sprite sprite;

    /// <summary>
    /// Resources "powers/&lt;id&gt;".
    /// </summary>
    public Sprite powerSprite
    {
        get
        {
            if (sprite == null)
            {
                sprite = Resources.Load<Sprite>("powers/" + id);
            }
            return sprite;
        }
    }

    /// <summary>
    /// Stacks granted when sized from the owner's attack (Curse, Heaven, EnderShot, WorldFavour).
    /// </summary>
    public virtual int defaultStacks(float attack)
    {
        return perAttack > 0 ? Mathf.Max(1, (int)(attack * perAttack)) : 3;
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

    /// <summary>
    /// A power of type T with this one's stacks and source (for mirror).
    /// </summary>
    protected power mirrorAs<T>() where T : power
    {
        power p = CreateInstance<T>();
        p.stacks = stacks;
        p.source = source;
        return p;
    }

    public virtual Color getPowerIndicatorColor()
    {
        return isDebuff ? Color.red : Color.green;
    }

    /// <summary>
    /// The same power landing again on a creature that holds this one.
    /// </summary>
    public virtual void merge(power more)
    {
        stacks += more.stacks;
    }

    /// <summary>
    /// Once a second: its health effect on the holder, then its stacks fall.
    /// </summary>
    public void tick(creature holder)
    {
        if (healthPerStack < 0)
        {
            holder.loseHealth(stacks, source);
        }
        else if (healthPerStack > 0)
        {
            holder.heal(stacks);
        }
        stacks = fall == 2 ? stacks / 2 : stacks - fall;
    }

    /// <summary>
    /// A hit the holder deals.
    /// </summary>
    public virtual float damageDealt(float damage)
    {
        return damage;
    }

    /// <summary>
    /// A hit the holder takes from attacker.
    /// </summary>
    public virtual float damageTaken(float damage, creature holder, creature attacker)
    {
        return damage;
    }

    /// <summary>
    /// Multiplies how fast the holder moves and attacks.
    /// </summary>
    public virtual float pace()
    {
        return 1;
    }

    /// <summary>
    /// Whether holding this keeps the incoming power off.
    /// </summary>
    public virtual bool blocks(power incoming)
    {
        return false;
    }
}
