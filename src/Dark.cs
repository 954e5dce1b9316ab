using UnityEngine;

/// <summary>
/// The Dark race.
/// </summary>
public class Dark : abstractKind
{
    void Awake()
    {
        kindID = "Dark";
    }
}
