using UnityEngine;

/// <summary>
/// Debuff (atlas negative pool); shots check it as "Burn". The holder loses its stacks in health
/// each second, and they halve.
/// </summary>
public class burn : power
{
    void Awake()
    {
        id = "Burn";
        isDebuff = true;
        fall = 2;
        healthPerStack = -1;
        perAttack = 0.5f;
    }
}
