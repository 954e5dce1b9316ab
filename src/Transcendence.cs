using UnityEngine;

/// <summary>
/// The Transcendence race.
/// </summary>
public class Transcendence : abstractKind
{
    void Awake()
    {
        kindID = "Transcendence";
    }
}
