using UnityEngine;

/// <summary>
/// Positive power (atlas positive pool).
/// </summary>
public class thorns : power
{
    void Awake()
    {
        id = "thorns";
    }
}
