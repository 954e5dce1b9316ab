using UnityEngine;

/// <summary>
/// The Mech race.
/// </summary>
public class Mech : abstractKind
{
    void Awake()
    {
        kindID = "Mech";
    }
}
