using UnityEngine;

/// <summary>
/// The "Tidal Call" ability.
/// </summary>
public class tidalCall : abstractAbility
{
    void Awake()
    {
        abilityID = "Tidal Call";
    }
}
