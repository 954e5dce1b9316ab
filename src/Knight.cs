using UnityEngine;

/// <summary>
/// The Knight class: Knights gain xAmount armor and their health is multiplied by yAmount; from
/// level 2 the kind gives the Battle Front ability.
/// </summary>
public class Knight : abstractKind
{
    void Awake()
    {
        kindID = "Knight";
        xAmount = new float[] { 0f, 5f, 12f, 25f };
        yAmount = new float[] { 1f, 1.1f, 1.2f, 1.35f };
    }

    public override float getStatsBonus(int statIndex)
    {
        if (statIndex == 1)
        {
            return xAmount[kindLevel];
        }
        return 0;
    }

    public override float getStatsMult(int statIndex)
    {
        if (statIndex == 2)
        {
            return yAmount[kindLevel];
        }
        return 1;
    }

    public override AbilityBonusData getCorrespondingAbilityData()
    {
        if (kindLevel < 2)
        {
            return null;
        }
        return new AbilityBonusData { abilityKey = "Battle Front", abilityLevel = kindLevel - 1 };
    }
}
