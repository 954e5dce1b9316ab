using UnityEngine;

/// <summary>
/// The "Golden Finger" ability, passive: rewards (wave income and kills) are multiplied by
/// xAmount.
/// </summary>
public class goldenFinger : abstractAbility
{
    void Awake()
    {
        abilityID = "Golden Finger";
        casttype = CAST_TYPES.PASSIVE;
        xAmount = new float[] { 1.2f, 1.4f, 1.7f };
    }

    public override float getRewardMultiplier(float ret)
    {
        return ret * amount();
    }
}
