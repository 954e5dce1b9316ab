using UnityEngine;

/// <summary>
/// The Ocean race.
/// </summary>
public class Ocean : abstractKind
{
    void Awake()
    {
        kindID = "Ocean";
    }
}
