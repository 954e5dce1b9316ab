/*
 * Activation fires one shot at a multiple of the owner's attack that applies vulnerable and makes
 * sure the fifth grantee slot is at least 2.
 */
using UnityEngine;

public class WhirlWind : skill
{
    // Start is called before the first frame update
    void Start()
    {
        damageBonus = new float[] { 2.0f, 3.0f, 4.0f, 5.0f };
        xAmount = new float[] { 4, 5, 6, 7 };

        specialBulletSpeed = 30;

        base.Start();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void activate()
    {
        power vulnerablePower = ScriptableObject.CreateInstance<vulnerable>();
        // Example: level 4 gives 7 vulnerable stacks.
        vulnerablePower.stacks = (int)xAmount[level - 1];
        vulnerablePower.source = Owner;

        attackmodifier m = Owner.getAttackModifier();

        m.powerApplied.Add(vulnerablePower);
        // Mathf.Max keeps a higher value already on the modifier, so 3 stays 3 while 1.5 becomes
        // 2.
        m.specialAttackGrantee[4] = Mathf.Max(m.specialAttackGrantee[4], 2f);
        Owner.attackAction(Owner.attack * damageBonus[level - 1], m, null, true, false, false, new bulletEffect(Color.yellow, 10f));
    }

    public override bulletEffect getBulletEffect()
    {
        return new bulletEffect(Color.yellow, 8f);
    }
}
