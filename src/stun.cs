using UnityEngine;

/// <summary>
/// Debuff (atlas negative pool): the holder neither moves nor attacks.
/// </summary>
public class stun : power
{
    void Awake()
    {
        id = "stun";
        isDebuff = true;
    }

    public override float pace()
    {
        return 0;
    }
}
