using UnityEngine;

/// <summary>
/// Power energyTransformation gives its own owner for the enchant, one stack per crystal mark:
/// the holder deals 10% more per stack until the skill removes it.
/// </summary>
public class destructionEye : power
{
    void Awake()
    {
        id = "destructionEye";
        fall = 0;
    }

    public override float damageDealt(float damage)
    {
        return damage * (1 + stacks / 10f);
    }
}
