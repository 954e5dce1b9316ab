using UnityEngine;

/// <summary>
/// Positive power (atlas positive pool): an attacker that hits the holder loses the stacks in
/// health.
/// </summary>
public class thorns : power
{
    void Awake()
    {
        id = "thorns";
        perAttack = 0.5f;
    }

    public override float damageTaken(float damage, creature holder, creature attacker)
    {
        if (attacker != null)
        {
            attacker.loseHealth(stacks);
        }
        return damage;
    }
}
