using UnityEngine;

/// <summary>
/// Positive power (atlas positive pool); Awaken checks it as "focus".
/// </summary>
public class focus : power
{
    void Awake()
    {
        id = "focus";
    }
}
