using UnityEngine;

/// <summary>
/// Attack whose regen stacks equal the damage dealt, truncated.
/// </summary>
public class Grace : skill
{
    // Start is called before the first frame update
    void Start()
    {
        damageBonus = new float[] {2,3,4,5};
        specialBulletSpeed = 10;
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public override void activate()
    {
        power grantpower = ScriptableObject.CreateInstance<regen>();
        grantpower.stacks = (int)(Owner.attack * damageBonus[level-1]);
        grantpower.source = Owner;
        attackmodifier modifier = Owner.getAttackModifier();
        modifier.powerApplied.Add(grantpower);
        // The last flag is true here, unlike the other single-target strikes.
        Owner.attackAction(Owner.attack * damageBonus[level - 1],modifier,null,true,false,true);
    }
}
