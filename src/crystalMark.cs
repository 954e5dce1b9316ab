using UnityEngine;

/// <summary>
/// Mark energyTransformation puts on its own owner for each damage it deals outside an enchant.
/// </summary>
public class crystalMark : power
{
    void Awake()
    {
        id = "crystalMark";
    }
}
