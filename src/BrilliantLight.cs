/*
 * Elemental skill whose attacks carry blind stacks that scale with level and skill boost, plus one
 * stack of blind immunity. Activating it raises the player's element vitality by a base amount of
 * 20, scaled by the Elemental kind's level.
 */
using System.Collections.Generic;
using UnityEngine;

public class BrilliantLight : skill
{
    // Start is called before the first frame update
    void Start()
    {
        xAmount = new float[4] {2,3,4,5};
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Both powers are built fresh on each call, so attacks never share power instances.
    /// </summary>
    public override List<power> getPowerInAttack()
    {
        List <power> grant = new List<power>();
        
        power blind = ScriptableObject.CreateInstance<blinded>();
        // Base blind is 2 to 5 stacks. Crossing the first two thresholds adds 1 each and the third
        // adds 2, so level 1 past all thresholds gives 2 + 4 = 6.
        blind.stacks = (int)xAmount[level-1];
        float skillboost = Owner.getSkillBoost();
        if (skillboost > Elemental.vitalityBuffThresholds[0]){
            blind.stacks ++;
        }
        if (skillboost > Elemental.vitalityBuffThresholds[1]){
            blind.stacks ++;
        }
        if (skillboost > Elemental.vitalityBuffThresholds[2]){
            blind.stacks += 2;
        }
        blind.source = Owner;
        grant.Add(blind);
        
        // A single stack of blind immunity goes out with every blind.
        power immune = ScriptableObject.CreateInstance<blindImmune>();
        immune.stacks = 1;
        immune.source = Owner;
        grant.Add(immune);

        return grant;
    }

    public override bulletEffect getBulletEffect()
    {
        return new bulletEffect(Color.yellow,12);
    }

    public override void activate()
    {
        // Adds 20 times the Elemental kind's level entry to the current vitality, or a flat 20 if
        // the kind entry is null.
        float boost = 20;
        abstractKind kind_ = (abstractKind)playermanager.kindsList["Elemental"];
        if (kind_ != null)
        {
            boost *= kind_.xAmount[kind_.kindLevel];
        }
        playermanager.setElementVitality(boost + playermanager.elementVitality);
    }
}
