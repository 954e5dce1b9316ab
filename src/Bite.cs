/*
 * Active skill that fires one instantly arriving red cross attack, scaled by level, that also
 * inflicts bleed.
 */
using UnityEngine;

public class Bite : skill
{
    // Start is called before the first frame update
    void Start()
    {
        // Damage is the owner's attack times this factor, for example 2 × attack at level 2.
        damageBonus = new float[] {1,2,3,4};
        xAmount = new float[4] {10,15,20,25};
        specialBulletSpeed = 20;
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public override void activate()
    {
        power grantpower = ScriptableObject.CreateInstance<Bleed>();
        // Bleed is xAmount percent of attack, truncated, with a floor of 1. At level 1 an attack
        // of 30 gives 3 stacks, and an attack of 5 gives 0.5, which truncates to 0 and is raised
        // to 1.
        grantpower.stacks = Mathf.Max((int)(xAmount[level - 1] * Owner.attack / 100f),1);
        grantpower.source = Owner;
        attackmodifier modifier = Owner.getAttackModifier();
        modifier.powerApplied.Add(grantpower);
        Owner.attackAction(Owner.attack * damageBonus[level - 1],modifier,null,true,false,false,new bulletEffect(Color.red,specialBulletSpeed,Resources.Load("bulletEffects/Cross",typeof(Sprite)) as Sprite,bulletMoveType.instantArrive));
    }
}
