/*
 * Skill that attacks with every negative power from the atlas, each at default stacks, either when
 * activated or when an enemy spawns. Bosses are always hit on spawn, and other enemies only by a
 * level-based percentage chance.
 */
using UnityEngine;

public class EnderShot : skill
{
    // Start is called before the first frame update
    void Start()
    {
        
        damageBonus = new float[] {3,4,5,6};
        xAmount = new float[4]{25,30,35,40};
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public override void onEnemySpawn(Enemy e)
    {
        base.onEnemySpawn(e);
        if (!Owner.getValidity()) {return;}
        // Non-bosses are skipped when the roll reaches the chance. At level 1 the chance is 25 /
        // 100, so roughly one spawn in four is hit.
        if (!e.isBoss && Random.Range(0f,1f) >= xAmount[level-1]/100){return;}
        attackmodifier modifier = Owner.getAttackModifier();
        // Each atlas power is deep-copied, so stacks and source are set on the copy and not on the
        // shared atlas entry.
        foreach(power p in runicsAtlas.negativePowers)
            {
                power copy = utils.DeepCopy<power>(p);
                copy.stacks = copy.defaultStacks(Owner.attack);
                copy.source = Owner;
                modifier.powerApplied.Add(copy);
            }
        // Aims at the spawned enemy's object, where activate instead passes null.
        Owner.attackAction(Owner.attack * damageBonus[level - 1],modifier,e.gameObject,false,true,false,new bulletEffect(Color.white,30));
    }
    public override void activate()
    {
        attackmodifier modifier = Owner.getAttackModifier();
        foreach(power p in runicsAtlas.negativePowers)
        {
            power copy = utils.DeepCopy<power>(p);
            copy.stacks = copy.defaultStacks(Owner.attack);
            copy.source = Owner;
            modifier.powerApplied.Add(copy);
        }
        Owner.attackAction(Owner.attack * damageBonus[level - 1],modifier,null,false,true,false,new bulletEffect(Color.white,30));
    }
}
