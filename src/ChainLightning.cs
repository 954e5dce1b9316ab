/*
 * Elemental skill that adds to grantee slot 2 of each attack, scaling with level and with skill
 * boost against the vitality thresholds. Its grantee array starts all zero, so the bonus comes
 * only through editModifier. Activating it raises element vitality.
 */
using System;
using UnityEngine;

[Serializable]
public class ChainLightning : skill
{
    new private void Awake()
    {
        hasAttackGrantees = true;
        // A six-slot array of zeros, matching the layout that the other skills index up to slot 5.
        float[] temp = new float[6];
        specialAttackGrantee = temp;
        xAmount = new float[4] { 1,2,3,4 };
        specialBulletSpeed = 50;
        Start();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public override attackmodifier editModifier(attackmodifier modifier)
    {
        // The amount starts from the level entry. The first two thresholds add 1 each and the
        // third adds 2, so level 3 past all three gives 3 + 4 = 7.
        int amount = (int)xAmount[level - 1];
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
            amount += 2;
        }
        // The amount is added to slot 2 rather than overwriting it, so other contributions to that
        // slot stay.
        modifier.specialAttackGrantee[2] += amount;
        return modifier;
    }
    public override bulletEffect getBulletEffect()
    {
        return new bulletEffect(Color.yellow,50);
    }
    public override void activate()
    {
        // Vitality gain is 20, multiplied by the Elemental kind's entry at its kindLevel when the
        // kind is present.
        float boost = 20;
        abstractKind kind_ = (abstractKind)playermanager.kindsList["Elemental"];
        if (kind_ != null)
        {
            boost *= kind_.xAmount[kind_.kindLevel];
        }
        playermanager.setElementVitality(boost + playermanager.elementVitality);
    }
}
