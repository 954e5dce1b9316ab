using UnityEngine;

/// <summary>
/// The Undead race.
/// </summary>
public class Undead : abstractKind
{
    void Awake()
    {
        kindID = "Undead";
    }
}
