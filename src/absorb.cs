using UnityEngine;

/// <summary>
/// Positive power (atlas positive pool).
/// </summary>
public class absorb : power
{
    void Awake()
    {
        id = "absorb";
    }
}
