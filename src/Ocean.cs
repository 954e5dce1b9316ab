using UnityEngine;

/// <summary>
/// The Ocean race: one Ocean runic on the board gives the Tidal Call ability at level xAmount.
/// The kind has one level, so a second Ocean runic adds nothing to it.
/// </summary>
public class Ocean : abstractKind
{
    void Awake()
    {
        kindID = "Ocean";
        levelThresholds = new int[] { 1 };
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
