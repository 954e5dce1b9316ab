using UnityEngine;

/// <summary>
/// The "Battle Front" ability.
/// </summary>
public class battleFrontAbility : abstractAbility
{
    void Awake()
    {
        abilityID = "Battle Front";
    }
}
