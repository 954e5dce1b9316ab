/*
 * Active skill that hits with a weakening attack and, while the owner is above half health, adds
 * vulnerability at the cost of 10% of the owner's maximum health. While it is owned, each debuff
 * its owner lands on an enemy also applies one random negative power with default stacks.
 */
using UnityEngine;

public class Curse : skill
{
    // Start is called before the first frame update
    void Start()
    {
        // Damage equals the owner's attack at every level, and level scales only the power stacks.
        damageBonus = new float[] {1,1,1,1};
        xAmount = new float[4] {3,4,5,6};
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public override void activate()
    {
        power weakPower = ScriptableObject.CreateInstance<weak>();
        // Weak stacks equal the level entry, for example 4 at level 2.
        weakPower.stacks = (int)xAmount[level - 1];
        weakPower.source = Owner;
        attackmodifier modifier = Owner.getAttackModifier();
        modifier.powerApplied.Add(weakPower);
        bool addhealthlost_ = false;
        // The check is strict. With a maximum health of 100, a current health of 60 qualifies but
        // exactly 50 does not.
        if (Owner.currentHealth > Owner.health*0.5f)
            {
                power vulnerablePower = ScriptableObject.CreateInstance<vulnerable>();
                vulnerablePower.stacks = (int)xAmount[level - 1];
                vulnerablePower.source = Owner;
                modifier.powerApplied.Add(vulnerablePower);
                addhealthlost_ = true;
            }

        // Raises grantee slot 4 to at least 2 while keeping any larger value already set.
        modifier.specialAttackGrantee[4] = Mathf.Max(modifier.specialAttackGrantee[4],2);
        
        if (Owner.attackAction(Owner.attack * damageBonus[level - 1],modifier,null,true,false,false,new bulletEffect(Color.red,10) ))
        {
            // Health is lost only when the attack call reports success and vulnerability was
            // added. With 100 maximum health the owner loses 10.
            if (addhealthlost_)
                { 
                    Owner.loseHealth(Owner.health*0.1f,null);
                }
        }
    }
    /// <summary>
    /// Only debuffs applied to an Enemy trigger the extra power. It is a deep copy of a random
    /// entry, so the atlas entry itself is not changed.
    /// </summary>
    public override void onAppliedPowerTo(power p, creature c)
    {
        base.onAppliedPowerTo(p,c);
        if (c is Enemy && p.isDebuff){
            int randomIndex = Random.Range(0, runicsAtlas.negativePowers.Count);
            power randomPower = utils.DeepCopy(runicsAtlas.negativePowers[randomIndex]);
            randomPower.stacks = randomPower.defaultStacks(Owner.attack);
            randomPower.source = Owner;
            c.applyPower(randomPower, false);
        }
    }
}
