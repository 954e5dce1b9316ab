/*
 * Passive skill that greatly raises the owner's attack multiplier and adds burn and vulnerable to
 * every attack, with attacks rotating from the owner.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[Serializable]
public class FirePossession : skill
{
    new private void Awake()
    {
        xAmount = new float[4] { 200, 400 ,600,800};
        yAmount = new float[4] { 5,10,15,20};
        type = SkillTriggerType.passive;
        
        hasStatsBonus = true;
        Start();
    }

    public override float getAttackMult()
    {
        // Adds 2 to 8 to the multiplier, for example 200 / 100 = 2 at level 1.
        return statsMult[0] + xAmount[level - 1]/100;
    }
    public override attackmodifier editModifier(attackmodifier modifier)
    {
        // Fresh power instances from getPowerInAttack are added to the modifier on each call.
        foreach(power p in getPowerInAttack())
        {
            modifier.powerApplied.Add(p);
        }
        modifier.rotateFrom = Owner.gameObject;
        // Sets slot 5 to exactly 4 and replaces any earlier value.
        modifier.specialAttackGrantee[5] = 4;
        return modifier;
    }
    
    public override List<power> getPowerInAttack()
    {
        List<power> powers = new List<power>();
        power burnPower = ScriptableObject.CreateInstance<burn>();
        // Burn stacks equal the owner's attack truncated to an int, and do not depend on level.
        burnPower.stacks =(int)Owner.attack;
        burnPower.source = Owner;

        powers.Add(burnPower);
        power vulnerablePower = ScriptableObject.CreateInstance<vulnerable>();
        vulnerablePower.stacks = (int)yAmount[level - 1];
        vulnerablePower.source = Owner;

        powers.Add(vulnerablePower);
        return powers;
    }

    public override bulletEffect getBulletEffect()
    {
        return new bulletEffect(Color.red,10);
    }
}
