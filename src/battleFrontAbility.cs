using UnityEngine;

/// <summary>
/// The "Battle Front" ability: recharges the front line's defence by xAmount.
/// </summary>
public class battleFrontAbility : abstractAbility
{
    void Awake()
    {
        abilityID = "Battle Front";
        xAmount = new float[] { 30, 60, 100 };
        coolDown = 40;
    }

    protected override void activate()
    {
        game().theRedLine.rechargeDefence(amount());
    }
}
