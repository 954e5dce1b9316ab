using UnityEngine;

/// <summary>
/// Positive power (atlas positive pool): a shield. Each hit the holder takes is absorbed whole
/// and costs a stack; the stacks do not fall with time.
/// </summary>
public class absorb : power
{
    void Awake()
    {
        id = "absorb";
        fall = 0;
    }

    public override float damageTaken(float damage, creature holder, creature attacker)
    {
        stacks--;
        return 0;
    }
}
