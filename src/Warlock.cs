using UnityEngine;

/// <summary>
/// The Warlock class: Warlocks gain xAmount range; from level 2 the kind gives the Spacial Curse
/// ability.
/// </summary>
public class Warlock : abstractKind
{
    void Awake()
    {
        kindID = "Warlock";
        xAmount = new float[] { 0f, 1f, 1.5f, 2f };
    }

    public override float getStatsBonus(int statIndex)
    {
        if (statIndex == 3)
        {
            return xAmount[kindLevel];
        }
        return 0;
    }

    public override AbilityBonusData getCorrespondingAbilityData()
    {
        if (kindLevel < 2)
        {
            return null;
        }
        return new AbilityBonusData { abilityKey = "Spacial Curse", abilityLevel = kindLevel - 1 };
    }
}
