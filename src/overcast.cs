using UnityEngine;

/// <summary>
/// Debuff (atlas negative pool).
/// </summary>
public class overcast : power
{
    void Awake()
    {
        id = "overcast";
        isDebuff = true;
    }
}
