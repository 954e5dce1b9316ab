/*
 * Outside an enchant, each damage calculation adds one crystalMark to the owner and returns the
 * damage unchanged. Activating the skill starts an enchant lasting xAmount seconds and turns the
 * current crystal marks into the same number of destructionEye stacks. endEnchant removes those
 * stacks when the timer fires.
 */
using UnityEngine;

public class energyTransformation : skill
{
    // Start is called before the first frame update
    void Start()
    {
        xAmount = new float[] { 5, 10, 15, 20 };
        specialBulletSpeed = 20f;

        base.Start();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override float calculateDamageDealt(float damage)
    {
        // The isEnchanting check stops marks from building while destructionEye is active.
        if (!isEnchanting)
        {
            power crystalMark = ScriptableObject.CreateInstance<crystalMark>();
            crystalMark.stacks = 1;

            Owner.applyPower(crystalMark);
        }
        return damage;
    }

    public override void activate()
    {
        startEnchant(xAmount[level - 1]);

        power marks = Owner.findPowerByStr("crystalMark");
        power destructionEye = ScriptableObject.CreateInstance<destructionEye>();
        // Example: five marks at activation become five destructionEye stacks, and then the marks
        // are removed.
        destructionEye.stacks = marks.stacks;
        Owner.applyPower(destructionEye);
        Owner.removePowerByStr("crystalMark");
    }

    public override void endEnchant()
    {
        base.endEnchant();
        Owner.removePowerByStr("destructionEye");
    }

    public override bulletEffect getBulletEffect()
    {
        return new bulletEffect(Color.black, 20f);
    }
}
