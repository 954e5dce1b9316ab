using UnityEngine;

/// <summary>
/// The Knight class.
/// </summary>
public class Knight : abstractKind
{
    void Awake()
    {
        kindID = "Knight";
    }
}
