using UnityEngine;

/// <summary>
/// Debuff (atlas negative pool).
/// </summary>
public class Bleed : power
{
    void Awake()
    {
        id = "Bleed";
        isDebuff = true;
    }
}
