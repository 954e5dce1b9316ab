using UnityEngine;

/// <summary>
/// Debuff (atlas negative pool).
/// </summary>
public class freeze : power
{
    void Awake()
    {
        id = "freeze";
        isDebuff = true;
    }
}
