using UnityEngine;

/// <summary>
/// Debuff (atlas negative pool).
/// </summary>
public class weak : power
{
    void Awake()
    {
        id = "weak";
        isDebuff = true;
    }
}
