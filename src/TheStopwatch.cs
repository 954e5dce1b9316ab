/*
 * On each call of editModifier, this passive skill has an xAmount percent chance to set the sixth
 * grantee slot to 99, which is 1% at level 1. Awake sets the ID and trigger type before running
 * Start.
 */
using UnityEngine;

public class TheStopwatch : skill
{
    private void Awake()
    {
        skillID = "TheStopwatch";

        xAmount = new float[] { 1f, 2f, 3f, 4f };

        type = SkillTriggerType.passive;

        Start();
    }

    public override attackmodifier editModifier(attackmodifier modifier)
    {
        if (Random.Range(0.0f, 100f) < xAmount[level - 1])
        {
            modifier.specialAttackGrantee[5] = 99;
        }

        return modifier;
    }

    public override bulletEffect getBulletEffect()
    {
        return new bulletEffect(Color.blue, 50f);
    }
}
