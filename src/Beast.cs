using UnityEngine;

/// <summary>
/// The Beast race.
/// </summary>
public class Beast : abstractKind
{
    void Awake()
    {
        kindID = "Beast";
    }
}
