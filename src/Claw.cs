using UnityEngine;

/// <summary>
/// Multi-hit strike: the hit count is 3 to 6 by level, each hit a multiple of attack.
/// </summary>
public class Claw : skill
{
    // Start is called before the first frame update
    void Start()
    {
        damageBonus = new float[] {3,4,5,6};
        xAmount = new float[4] {3,4,5,6};
        specialBulletSpeed = 20;
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public override void activate()
    {
        attackmodifier modifier = Owner.getAttackModifier();
        // 999 is passed as a cap argument, along with the instant-arrive cross effect.
        Owner.doMultiAttack(Owner.attack * damageBonus[level - 1],modifier,(int)xAmount[level - 1],999,true,true,new bulletEffect(Color.red,specialBulletSpeed,Resources.Load("bulletEffects/Cross",typeof(Sprite)) as Sprite,bulletMoveType.instantArrive));
    }
}
