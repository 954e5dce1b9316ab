using UnityEngine;

/// <summary>
/// The Priest class.
/// </summary>
public class Priest : abstractKind
{
    void Awake()
    {
        kindID = "Priest";
    }
}
