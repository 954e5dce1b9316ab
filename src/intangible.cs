using UnityEngine;

/// <summary>
/// Positive power FlyingWatchtower gives its owner: enemies pass the holder by instead of
/// stopping to attack it. It lasts.
/// </summary>
public class intangible : power
{
    void Awake()
    {
        id = "intangible";
        fall = 0;
    }
}
