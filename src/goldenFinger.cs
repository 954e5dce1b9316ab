using UnityEngine;

/// <summary>
/// The "Golden Finger" ability.
/// </summary>
public class goldenFinger : abstractAbility
{
    void Awake()
    {
        abilityID = "Golden Finger";
    }
}
