using UnityEngine;

/// <summary>
/// The Mage class: Mages gain xAmount mana; from level 2 the kind gives the Flashing Orb ability.
/// </summary>
public class Mage : abstractKind
{
    void Awake()
    {
        kindID = "Mage";
        xAmount = new float[] { 0f, 10f, 20f, 40f };
    }

    public override float getStatsBonus(int statIndex)
    {
        if (statIndex == 5)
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
        return new AbilityBonusData { abilityKey = "Flashing Orb", abilityLevel = kindLevel - 1 };
    }
}
