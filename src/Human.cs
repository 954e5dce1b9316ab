using UnityEngine;

/// <summary>
/// The Human race.
/// </summary>
public class Human : abstractKind
{
    void Awake()
    {
        kindID = "Human";
    }
}
