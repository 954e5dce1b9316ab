using UnityEngine;

/// <summary>
/// The Assassin class.
/// </summary>
public class Assassin : abstractKind
{
    void Awake()
    {
        kindID = "Assassin";
    }
}
