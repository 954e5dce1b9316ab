/*
 * Elemental skill whose attacks carry freeze stacks that grow with level and with skill boost.
 * Activating it raises element vitality.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[Serializable]
public class FrostShot : skill
{
    // Start is called before the first frame update
    void Start()
    {
        
        xAmount = new float[4] {15,20,25,30};
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public override List<power> getPowerInAttack()
    {
        List <power> grant = new List<power>();
        
        power freeze_ = ScriptableObject.CreateInstance<freeze>();
        // Starts at 15 to 30 stacks. Passing the thresholds adds 3, 4 and 5 in turn, so level 1
        // past all three gives 15 + 12 = 27.
        freeze_.stacks = (int)xAmount[level-1];
        float skillboost = Owner.getSkillBoost();
        if (skillboost > Elemental.vitalityBuffThresholds[0]){
            freeze_.stacks += 3;
        }
        if (skillboost > Elemental.vitalityBuffThresholds[1]){
            freeze_.stacks += 4;
        }
        if (skillboost > Elemental.vitalityBuffThresholds[2]){
            freeze_.stacks += 5;
        }
        freeze_.source = Owner;
        grant.Add(freeze_);
        
        return grant;
    }
    public override bulletEffect getBulletEffect()
    {
        return new bulletEffect(Color.cyan,8);
    }
    public override void activate()
    {
        // 20 vitality, scaled by the Elemental kind's level entry when that kind is present.
        float boost = 20;
        abstractKind kind_ = (abstractKind)playermanager.kindsList["Elemental"];
        if (kind_ != null)
        {
            boost *= kind_.xAmount[kind_.kindLevel];
        }
        playermanager.setElementVitality(boost + playermanager.elementVitality);
    }
}
