using UnityEngine;

/// <summary>
/// Debuff (atlas negative pool).
/// </summary>
public class poison : power
{
    void Awake()
    {
        id = "poison";
        isDebuff = true;
    }
}
