using UnityEngine;

/// <summary>
/// The "Flashing Orb" ability.
/// </summary>
public class flashingOrbAbility : abstractAbility
{
    void Awake()
    {
        abilityID = "Flashing Orb";
    }
}
