using UnityEngine;

/// <summary>
/// The Judger class.
/// </summary>
public class Judger : abstractKind
{
    void Awake()
    {
        kindID = "Judger";
    }
}
