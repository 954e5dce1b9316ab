using UnityEngine;

/// <summary>
/// Debuff (atlas negative pool).
/// </summary>
public class blinded : power
{
    void Awake()
    {
        id = "blinded";
        isDebuff = true;
    }
}
