using UnityEngine;

/// <summary>
/// Debuff (atlas negative pool).
/// </summary>
public class stun : power
{
    void Awake()
    {
        id = "stun";
        isDebuff = true;
    }
}
