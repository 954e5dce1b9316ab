using UnityEngine;

/// <summary>
/// The Ocean race: two Ocean runics on the board give the Tidal Call ability at level xAmount.
/// There are only two Ocean runics, so the kind has one level.
/// </summary>
public class Ocean : abstractKind
{
    void Awake()
    {
        kindID = "Ocean";
        levelThresholds = new int[] { 2 };
        xAmount = new float[] { 0f, 1f };
        yAmount = new float[] { 0f, 0f };
    }

    public override AbilityBonusData getCorrespondingAbilityData()
    {
        if (kindLevel < 1)
        {
            return null;
        }
        return new AbilityBonusData { abilityKey = "Tidal Call", abilityLevel = (int)xAmount[kindLevel] };
    }
}
