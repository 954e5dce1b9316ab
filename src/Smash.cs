/*
 * Activation fires one shot at several times the owner's attack that also carries stun, with stun
 * stacks taken from the level table.
 */
using UnityEngine;

public class Smash : skill
{
    // Start is called before the first frame update
    void Start()
    {
        damageBonus = new float[] { 4.0f, 5.0f, 6.0f, 7.0f };
        xAmount = new float[] { 3, 4, 5, 6 };
        specialBulletSpeed = 30;

        base.Start();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void activate()
    {
        power stunPower = ScriptableObject.CreateInstance<stun>();
        stunPower.stacks = (int)xAmount[level - 1];
        stunPower.source = Owner;

        attackmodifier m = Owner.getAttackModifier();
        m.powerApplied.Add(stunPower);
        // Example: at level 2 and attack 20, the first argument is 20 × 5 = 100 and the shot
        // carries 4 stun stacks.
        Owner.attackAction(Owner.attack * damageBonus[level - 1], m, null, true, false, false, new bulletEffect(Color.red, 30f));
    }
}
