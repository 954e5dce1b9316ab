using UnityEngine;

/// <summary>
/// The Transcendence race: Transcendent runics' attack and attack speed are multiplied by
/// xAmount; from level 2 the kind gives the Golden Board ability.
/// </summary>
public class Transcendence : abstractKind
{
    void Awake()
    {
        kindID = "Transcendence";
        xAmount = new float[] { 1f, 1.1f, 1.2f, 1.35f };
    }

    public override float getStatsMult(int statIndex)
    {
        if (statIndex == 0 || statIndex == 4)
        {
            return xAmount[kindLevel];
        }
        return 1;
    }

    public override AbilityBonusData getCorrespondingAbilityData()
    {
        if (kindLevel < 2)
        {
            return null;
        }
        return new AbilityBonusData { abilityKey = "Golden Board", abilityLevel = kindLevel - 1 };
    }
}
