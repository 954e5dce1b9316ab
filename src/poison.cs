using UnityEngine;

/// <summary>
/// Debuff (atlas negative pool): the holder loses its stacks in health each second, and they
/// halve; regen is its mirror.
/// </summary>
public class poison : power
{
    void Awake()
    {
        id = "poison";
        isDebuff = true;
        fall = 2;
        healthPerStack = -1;
        perAttack = 0.5f;
    }

    public override power mirror()
    {
        return mirrorAs<regen>();
    }
}
