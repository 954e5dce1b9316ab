/*
 * This passive skill raises the attack modifier's dpm by xAmount / 100, which is 4 at level 1. It
 * also passes on any powers from getPowerInAttack.
 */
using UnityEngine;

public class SunChasing : skill
{
    private void Awake()
    {
        Start();
        xAmount = new float[] { 400f, 600f, 800f, 1000f };
        specialBulletSpeed = 8;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override bulletEffect getBulletEffect()
    {
        return new bulletEffect(new Color(1f, 106 / 255f, 0f), 8f);
    }

    public override attackmodifier editModifier(attackmodifier modifier)
    {

        foreach (power adding in getPowerInAttack())
        {
            modifier.powerApplied.Add(adding);
        }

        modifier.dpm += xAmount[level - 1] / 100;

        return modifier;
    }
}
