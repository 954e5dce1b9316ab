using UnityEngine;

/// <summary>
/// Positive power (atlas positive pool).
/// </summary>
public class armor : power
{
    void Awake()
    {
        id = "armor";
    }
}
