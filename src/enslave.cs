using UnityEngine;

/// <summary>
/// Debuff (atlas negative pool).
/// </summary>
public class enslave : power
{
    void Awake()
    {
        id = "enslave";
        isDebuff = true;
    }
}
