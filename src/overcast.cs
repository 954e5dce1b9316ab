using UnityEngine;

/// <summary>
/// Debuff (atlas negative pool): the holder takes 1% more damage per stack.
/// </summary>
public class overcast : power
{
    void Awake()
    {
        id = "overcast";
        isDebuff = true;
    }

    public override float damageTaken(float damage, creature holder, creature attacker)
    {
        return damage * (1 + stacks / 100f);
    }
}
