using UnityEngine;

/// <summary>
/// Power SealedSun gathers on its owner during an enchant; id "Enchant". It lasts until the skill
/// removes it.
/// </summary>
public class enchant : power
{
    /// <summary>
    /// The fraction of the enchant amount below a whole stack.
    /// </summary>
    public float remainder = 0;

    void Awake()
    {
        id = "Enchant";
        fall = 0;
    }

    /// <summary>
    /// Fractions gathered add up to whole stacks.
    /// </summary>
    public override void merge(power more)
    {
        base.merge(more);
        remainder += ((enchant)more).remainder;
        stacks += Mathf.FloorToInt(remainder);
        remainder -= Mathf.FloorToInt(remainder);
    }
}
