using UnityEngine;

/// <summary>
/// The "Spacial Curse" ability.
/// </summary>
public class SpacialCurse : abstractAbility
{
    void Awake()
    {
        abilityID = "Spacial Curse";
    }
}
