using UnityEngine;

/// <summary>
/// Mark energyTransformation puts on its own owner for each damage it deals outside an enchant;
/// it lasts until the skill turns the marks into destructionEye.
/// </summary>
public class crystalMark : power
{
    void Awake()
    {
        id = "crystalMark";
        fall = 0;
    }
}
