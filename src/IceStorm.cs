/*
 * Active skill that fires a fan of targetless bullets carrying freeze and frostbite, with a fixed
 * grantee bonus in slot 3.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[Serializable]
public class IceStorm : skill
{
    // Start is called before the first frame update
    void Start()
    {
        
        specialAttackGrantee = new float[] {0,0,0,4,0,0};
        damageBonus = new float[] { 2, 3, 4, 5 };
        xAmount = new float[4] {15,20,25,30};
        yAmount = new float[4] {9,11,13,15};
        specialBulletSpeed = 15;
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public override void activate()
    {
        // One modifier is shared by every bullet in the volley.
        attackmodifier modifier = Owner.getAttackModifier();
        for (int i = 0; i < yAmount[level - 1];i++)
        {
            // Bullets are spaced 6° apart and centred on 0. At level 1 there are 9 bullets with
            // offsets -4 to 4, covering -24° to +24°. Every count is odd, so the fan is symmetric.
            int shootPoint_ = i-(int)(yAmount[level - 1]/2);
            Owner.targetlessAttack(Owner.attack * damageBonus[level - 1],specialBulletSpeed, shootPoint_ * 6 * Mathf.Deg2Rad,modifier,false);
        }
    }
    public override List<power> getPowerInAttack()
    {
        List<power> grant = new List<power>();
        power freeze_ = ScriptableObject.CreateInstance<freeze>();
        // Freeze runs from 15 to 30 stacks by level. Frostbite is always a single stack.
        freeze_.stacks = (int)xAmount[level-1];
        freeze_.source = Owner;
        grant.Add(freeze_);

        power frost = ScriptableObject.CreateInstance<frostbite>();
        frost.stacks = 1;
        frost.source = Owner;
        grant.Add(frost);

        return grant;
    }
    public override bulletEffect getBulletEffect()
    {
        return new bulletEffect(Color.cyan,8);
    }
    public override float[] getAttackGranteeBonus()
    {
        // Returns 4 in slot 3 at every level.
        return specialAttackGrantee;
    }
}
