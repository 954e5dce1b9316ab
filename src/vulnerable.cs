using UnityEngine;

/// <summary>
/// Debuff (atlas negative pool).
/// </summary>
public class vulnerable : power
{
    void Awake()
    {
        id = "vulnerable";
        isDebuff = true;
    }
}
