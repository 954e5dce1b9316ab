using UnityEngine;

/// <summary>
/// Positive power (atlas positive pool): its stacks count as armor against the hits the holder
/// takes (Enemy.afterArmor).
/// </summary>
public class armor : power
{
    void Awake()
    {
        id = "armor";
        perAttack = 0.5f;
    }

    public override float damageTaken(float damage, creature holder, creature attacker)
    {
        return Enemy.afterArmor(damage, stacks);
    }

    public override power mirror()
    {
        return mirrorAs<vulnerable>();
    }
}
