using UnityEngine;

/// <summary>
/// Positive power FlyingWatchtower gives its owner.
/// </summary>
public class intangible : power
{
    void Awake()
    {
        id = "intangible";
    }
}
