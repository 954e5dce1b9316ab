/*
 * Elemental skill whose attacks carry overcast stacks that grow with level and with the owner's
 * skill boost. Activating it raises the player's element vitality.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[Serializable]
public class DarknessOvercast : skill
{
    // Start is called before the first frame update
    void Start()
    {

        // The level entries are the squares 1, 4, 9 and 16.
        xAmount = new float[4] {1,4,9,16};
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public override List<power> getPowerInAttack()
    {
        List <power> grant = new List<power>();
            
        power overcast_ = ScriptableObject.CreateInstance<overcast>();
        // The first two thresholds add 1 each and the third doubles the total. At level 3 past all
        // thresholds the result is (9 + 2) × 2 = 22.
        overcast_.stacks = (int)xAmount[level-1];
        float skillboost = Owner.getSkillBoost();
        
        if (skillboost > Elemental.vitalityBuffThresholds[0]){
                overcast_.stacks ++;
        }
        if (skillboost > Elemental.vitalityBuffThresholds[1]){
                overcast_.stacks ++;
        }
        if (skillboost > Elemental.vitalityBuffThresholds[2]){
                overcast_.stacks *= 2;
        }
        overcast_.source = Owner;
        grant.Add(overcast_);
        return grant;
    }

    public override bulletEffect getBulletEffect()
    {
        return new bulletEffect(Color.black,12);
    }

    public override void activate()
    {
        // 20 × the Elemental kind's level entry is added to the current vitality, or 20 if the
        // kind is null.
        float boost = 20;
        abstractKind kind_ = (abstractKind)playermanager.kindsList["Elemental"];
        if (kind_ != null)
        {
            boost *= kind_.xAmount[kind_.kindLevel];
        }
        playermanager.setElementVitality(boost + playermanager.elementVitality);
    }
}
