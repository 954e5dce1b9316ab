using UnityEngine;

/// <summary>
/// Positive power BrilliantLight puts in its attacks beside blinded.
/// </summary>
public class blindImmune : power
{
    void Awake()
    {
        id = "blindImmune";
    }
}
