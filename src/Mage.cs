using UnityEngine;

/// <summary>
/// The Mage class.
/// </summary>
public class Mage : abstractKind
{
    void Awake()
    {
        kindID = "Mage";
    }
}
