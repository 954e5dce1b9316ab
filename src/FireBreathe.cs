/*
 * Active skill that fires a single targetless breath whose burn stacks come from a percentage of
 * its own damage.
 */
using UnityEngine;

public class FireBreathe : skill
{
    // Start is called before the first frame update
    void Start()
    {
        damageBonus = new float[] {4,5,6,7};
        xAmount = new float[4]{15,20,25,30};
        specialBulletSpeed = 10;
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public override void activate()
    {
        
        // Damage is the owner's attack times 4 to 7, depending on level.
        float dmg = Owner.attack * damageBonus[level - 1];
        attackmodifier modifier = Owner.getAttackModifier();
        power grantpower = ScriptableObject.CreateInstance<burn>();
        // Burn is xAmount percent of the damage, truncated. An attack of 10 at level 1 deals 40
        // damage and gives 15% of 40 = 6 stacks.
        grantpower.stacks = (int)(xAmount[level - 1]/100*dmg);
        grantpower.source = Owner;
        modifier.powerApplied.Add(grantpower);
        modifier.scaleMult = 15;
        // Raises grantee slot 5 to at least 5, keeping any larger existing value.
        modifier.specialAttackGrantee[5] = Mathf.Max(modifier.specialAttackGrantee[5],5);

        // Fired at speed 5 and angle 0.
        Owner.targetlessAttack(dmg,5,0,modifier,true,new bulletEffect(Color.red,5));
    }
    public override bulletEffect getBulletEffect()
    {
        return new bulletEffect(Color.red,10);
    }
}
