using UnityEngine;

public class Quietus : skill
{
    // Start is called before the first frame update
    void Start()
    {
        // Percentage damage for each level; the shot itself deals zero flat damage.
        xAmount = new float[] { 25, 50, 75, 100 };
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
        // Overwrites any percentageDamage the owner's modifier already carried.
        m.percentageDamage = xAmount[level - 1];
        Owner.doMultiAttack(0, m, 1, 999, true, true, new bulletEffect(Color.red, specialBulletSpeed, Resources.Load("bulletEffects/Cross", typeof(Sprite)) as Sprite, bulletMoveType.instantArrive));
    }
}
