using UnityEngine;

/// <summary>
/// Power energyTransformation gives its own owner for the enchant, one stack per crystal mark.
/// </summary>
public class destructionEye : power
{
    void Awake()
    {
        id = "destructionEye";
    }
}
