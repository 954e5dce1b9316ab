using UnityEngine;

/// <summary>
/// The Demon race.
/// </summary>
public class Demon : abstractKind
{
    void Awake()
    {
        kindID = "Demon";
    }
}
