using UnityEngine;

/// <summary>
/// The Warlock class.
/// </summary>
public class Warlock : abstractKind
{
    void Awake()
    {
        kindID = "Warlock";
    }
}
