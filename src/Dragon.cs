using UnityEngine;

/// <summary>
/// The Dragon race.
/// </summary>
public class Dragon : abstractKind
{
    void Awake()
    {
        kindID = "Dragon";
    }
}
