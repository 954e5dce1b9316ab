using UnityEngine;

public class MeteorShower : skill
{
    // Start is called before the first frame update
    void Start()
    {
        // Damage multiplier and shot count for each level, indexed by level - 1.
        damageBonus = new float[] { 5, 6, 7, 8 };
        xAmount = new float[] { 5, 7, 9, 11 };
        specialBulletSpeed = 20;
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void activate()
    {
        attackmodifier m = Owner.getAttackModifier();
        // Fires xAmount shots, each worth attack times damageBonus; level 1 fires 5 shots at 5x
        // attack.
        Owner.doMultiAttack(Owner.attack * damageBonus[level - 1], m, (int)xAmount[level - 1], 999, true, true, new bulletEffect(Color.cyan, specialBulletSpeed, null, bulletMoveType.projectile));
    }

    public override bulletEffect getBulletEffect()
    {
        return new bulletEffect(Color.cyan, 8f);
    }
}
