using UnityEngine;

/// <summary>
/// The Warrior class.
/// </summary>
public class Warrior : abstractKind
{
    void Awake()
    {
        kindID = "Warrior";
    }
}
