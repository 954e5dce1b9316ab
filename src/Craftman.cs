using UnityEngine;

/// <summary>
/// The Craftman class: Craftmen work faster (xAmount is their haste), and from level 2 the kind
/// gives the Golden Finger ability.
/// </summary>
public class Craftman : abstractKind
{
    void Awake()
    {
        kindID = "Craftman";
        xAmount = new float[] { 0f, 0.2f, 0.4f, 0.7f };
    }

    public override float getHaste()
    {
        return xAmount[kindLevel];
    }

    public override AbilityBonusData getCorrespondingAbilityData()
    {
        if (kindLevel < 2)
        {
            return null;
        }
        return new AbilityBonusData { abilityKey = "Golden Finger", abilityLevel = kindLevel - 1 };
    }
}
