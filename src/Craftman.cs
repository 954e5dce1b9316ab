using UnityEngine;

/// <summary>
/// The Craftman class.
/// </summary>
public class Craftman : abstractKind
{
    void Awake()
    {
        kindID = "Craftman";
    }
}
