/*
 * Passive skill that adds a level-based bonus to its owner's attack multiplier and grants the
 * owner focus stacks every time damage passes through it. It can be used only while the owner
 * already holds focus.
 */
using System;
using UnityEngine;

[Serializable]
public class Awaken : skill
{
    /// <summary>
    /// Four entries per table, one per skill level; every lookup uses level - 1.
    /// </summary>
    new private void Awake()
    {
        xAmount = new float[4]{50,75,100,125};
        yAmount = new float[4]{5,10,15,20};
        type = SkillTriggerType.passive;
        
        hasStatsBonus = true;
        Start();
    }

    public override float getAttackMult()
    {
        // The percentage is added to the multiplier, so at level 1 the owner's multiplier rises by
        // 50 / 100 = 0.5.
        return statsMult[0] + xAmount[level - 1]/100;
    }
    public override float calculateDamageTaken(float damage)
    {
        // Each hit adds focus stacks, with yAmount rounded down (5 at level 1), and the damage
        // comes back unchanged.
        power grantpower = ScriptableObject.CreateInstance<focus>();
        grantpower.stacks = Mathf.FloorToInt(yAmount[level - 1]);
        grantpower.source = Owner;
        Owner.applyPower(grantpower); 
        return damage;
    }

    public override bool getAvalibility()
    {
        // The skill counts as available only while the owner holds a power whose id is "focus".
        return Owner.hasPower("focus");
    }
    
}
