using UnityEngine;

/// <summary>
/// Debuff (atlas negative pool); shots check it as "Burn".
/// </summary>
public class burn : power
{
    void Awake()
    {
        id = "Burn";
        isDebuff = true;
    }
}
