using UnityEngine;

/// <summary>
/// Positive power (atlas positive pool): the holder heals its stacks each second, and they halve.
/// </summary>
public class regen : power
{
    void Awake()
    {
        id = "regen";
        fall = 2;
        healthPerStack = 1;
        perAttack = 0.5f;
    }

    public override power mirror()
    {
        return mirrorAs<poison>();
    }
}
