using UnityEngine;

/// <summary>
/// Positive power (atlas positive pool).
/// </summary>
public class regen : power
{
    void Awake()
    {
        id = "regen";
    }
}
