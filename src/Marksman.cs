using UnityEngine;

/// <summary>
/// The Marksman class.
/// </summary>
public class Marksman : abstractKind
{
    void Awake()
    {
        kindID = "Marksman";
    }
}
