/*
 * Activating the skill starts a timed enchant lasting xAmount seconds, and meanwhile
 * furtherEnchant feeds Enchant stacks to the owner. When the timer ends, those stacks are consumed
 * into one hitbox attack whose damage and size grow by 10% per stack.
 */
using UnityEngine;

public class SealedSun : skill
{
    // Start is called before the first frame update
    void Start()
    {
        damageBonus = new float[] { 2.0f, 3.0f, 4.0f, 5.0f };
        xAmount = new float[] { 5, 5, 5, 5 };

        specialBulletSpeed = 30;

        base.Start();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void activate()
    {
        startEnchant(xAmount[level - 1]);
    }

    public override void endEnchant()
    {
        base.endEnchant();

        // The stack count is read before removal, because the power is gone afterwards.
        int p = Owner.findPowerByStr("Enchant").stacks;

        Owner.removePowerByStr("Enchant");

        attackmodifier m = Owner.getAttackModifier();

        // Example: level 1, attack 100 and 5 stacks give 100 × 2 × 1.5 = 300 damage and size 1.2 ×
        // 1.5 = 1.8.
        Owner.hitboxAttack(Owner.attack * damageBonus[level - 1] * (1f + p / 10f), new Vector3(0, 0, 0), 1.2f * (1f + p / 10f), m);
    }

    public override void furtherEnchant(float amount)
    {
        power gotPower = ScriptableObject.CreateInstance<enchant>();
        // A fractional amount is split into whole stacks plus a remainder kept on the power, so
        // 2.7 gives 2 stacks and remainder 0.7.
        gotPower.stacks = Mathf.FloorToInt(amount);
        gotPower.source = Owner;
        ((enchant)gotPower).remainder = amount - Mathf.FloorToInt(amount);
        Owner.applyPower(gotPower);
    }

    public override bulletEffect getBulletEffect()
    {
        return new bulletEffect(Color.red, 8f);
    }
}
