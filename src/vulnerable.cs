using UnityEngine;

/// <summary>
/// Debuff (atlas negative pool): the holder takes 50% more damage; armor is its mirror.
/// </summary>
public class vulnerable : power
{
    void Awake()
    {
        id = "vulnerable";
        isDebuff = true;
    }

    public override float damageTaken(float damage, creature holder, creature attacker)
    {
        return damage * 1.5f;
    }

    public override power mirror()
    {
        return mirrorAs<armor>();
    }
}
