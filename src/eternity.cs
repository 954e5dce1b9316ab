using UnityEngine;

/// <summary>
/// Positive power (atlas positive pool).
/// </summary>
public class eternity : power
{
    void Awake()
    {
        id = "eternity";
    }
}
