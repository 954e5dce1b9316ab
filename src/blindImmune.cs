using UnityEngine;

/// <summary>
/// Positive power BrilliantLight puts in its attacks beside blinded: the holder cannot be
/// blinded; blinded is its mirror.
/// </summary>
public class blindImmune : power
{
    void Awake()
    {
        id = "blindImmune";
    }

    public override bool blocks(power incoming)
    {
        return incoming is blinded;
    }

    public override power mirror()
    {
        return mirrorAs<blinded>();
    }
}
