using UnityEngine;

/// <summary>
/// Debuff (atlas negative pool): the holder loses its stacks in health each second, and they
/// halve.
/// </summary>
public class frostbite : power
{
    void Awake()
    {
        id = "frostbite";
        isDebuff = true;
        fall = 2;
        healthPerStack = -1;
        perAttack = 0.5f;
    }
}
