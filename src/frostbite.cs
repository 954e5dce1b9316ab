using UnityEngine;

/// <summary>
/// Debuff (atlas negative pool).
/// </summary>
public class frostbite : power
{
    void Awake()
    {
        id = "frostbite";
        isDebuff = true;
    }
}
