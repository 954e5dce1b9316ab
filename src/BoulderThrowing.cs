/*
 * Passive elemental skill that slows the owner's attack speed and adds to grantee slot 5 of each
 * attack. The added amount rises with the owner's skill boost against the elemental vitality
 * thresholds. Activating it raises the player's element vitality.
 */
using UnityEngine;

public class BoulderThrowing : skill
{
    new void Awake()
    {
        skillID = "BoulderThrowing";
        xAmount = new float[4] { -0.2f, -0.2f, -0.2f, -0.2f };
        yAmount = new float[4] { 4, 5, 6, 7 };
        type = SkillTriggerType.passive;
        hasStatsBonus = true;
        Start();
    }

    /// <summary>
    /// Above the first two thresholds the amount gains 1 each. Above the third it becomes exactly
    /// 10 instead of adding. For example, level 2 starts at 5 and reaches 7 past two thresholds.
    /// </summary>
    public override attackmodifier editModifier(attackmodifier modifier)
    {
        float amount = yAmount[level - 1];
        float skillboost = Owner.getSkillBoost();
        if (skillboost > Elemental.vitalityBuffThresholds[0])
        {
            amount += 1;
        }
        if (skillboost > Elemental.vitalityBuffThresholds[1])
        {
            amount += 1;
        }
        if (skillboost > Elemental.vitalityBuffThresholds[2])
        {
            amount = 10;
        }
        // The amount is added to whatever the modifier already carries in slot 5.
        modifier.specialAttackGrantee[5] += amount;
        return modifier;
    }
    public override float getAttackSpeedBonus()
    {
        // The level entry is always -0.2, so attack speed drops by 0.2 at every level.
        return statsBonus[1] + xAmount[level - 1];
    }
    public override bulletEffect getBulletEffect()
    {
        return new bulletEffect(new Color(191 / 255f, 71 / 255f, 0), 8);
    }
    public override void activate()
    {

        // The base vitality gain of 20 is scaled by the Elemental kind's level entry. An entry of
        // 1.5 would add 30.
        float boost = 20;
        abstractKind kind_ = (abstractKind)playermanager.kindsList["Elemental"];
        if (kind_ != null)
        {
            boost *= kind_.xAmount[kind_.kindLevel];
        }
        playermanager.setElementVitality(boost + playermanager.elementVitality);
    }
}
