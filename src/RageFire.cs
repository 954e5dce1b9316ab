/*
 * This fire skill is tied to the player's element vitality. Activating it adds vitality, scaled by
 * the Elemental kind's entry at its current level when that kind exists. On each enemy spawn, a
 * valid owner fires one burning shot at the new enemy, adding stacks as the owner's skill boost
 * passes the first two thresholds. Past the third threshold, normal attacks also carry burn
 * through getPowerInAttack, which the base editModifier appends.
 */
using System.Collections.Generic;
using UnityEngine;

public class RageFire : skill
{
    // Start is called before the first frame update
    void Start()
    {
        damageBonus = new float[] { 1.0f, 1.5f, 2f, 2.5f };
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override List<power> getPowerInAttack()
    {
        List<power> adding = new List<power>();

        if (Owner.getSkillBoost() > Elemental.vitalityBuffThresholds[2])
        {
            power burnPower = ScriptableObject.CreateInstance<burn>();
            // Burn on normal attacks is a third of the spawn burn. For example, level 1 and attack
            // 30 give (int)(1.0 × 30 / 3) = 10 stacks.
            burnPower.stacks = (int)(damageBonus[level - 1] * Owner.attack / 3.0f);
            burnPower.source = Owner;

            adding.Add(burnPower);
        }

        return adding;
    }

    public override attackmodifier editModifier(attackmodifier modifier)
    {
        // The factor is set before calling the base, so the returned modifier carries both the
        // explosion factor and the powers from getPowerInAttack.
        modifier.explodeOnBurntTarget = 1.5f;
        return base.editModifier(modifier);
    }

    public override bulletEffect getBulletEffect()
    {
        return new bulletEffect(Color.red, 8f);
    }

    public override void activate()
    {
        float boost = 20f;

        abstractKind tempkind = (abstractKind)playermanager.kindsList["Elemental"];

        if (tempkind != null)
        {
            // Example: if the kind's entry at its level is 1.5, the boost becomes 20 × 1.5 = 30.
            boost *= tempkind.xAmount[tempkind.kindLevel];
        }

        playermanager.setElementVitality(boost + playermanager.elementVitality);
    }

    public override void onEnemySpawn(Enemy e)
    {
        base.onEnemySpawn(e);

        if (!Owner.getValidity())
        {
            return;
        }

        power burnPower = ScriptableObject.CreateInstance<burn>();
        burnPower.stacks = (int)(damageBonus[level - 1] * Owner.attack);

        float bonus = Owner.getSkillBoost();
        // The two threshold checks are independent, so passing both adds 0.5 × attack in total. At
        // level 1 and attack 40 that is 40 + 8 + 12 = 60 stacks.
        if (bonus > Elemental.vitalityBuffThresholds[0])
        {
            burnPower.stacks += (int)(0.2f * Owner.attack);
        }

        if (bonus > Elemental.vitalityBuffThresholds[1])
        {
            burnPower.stacks += (int)(0.3f * Owner.attack);
        }

        burnPower.source = Owner;

        attackmodifier modi = Owner.getAttackModifier();
        modi.powerApplied.Add(burnPower);
        // The spawned enemy's GameObject is passed as the target, so the shot goes to the new
        // enemy rather than a chosen one.
        Owner.attackAction(1, modi, e.gameObject, false, true, false, new bulletEffect(Color.red, 10f, null, bulletMoveType.projectile), 0);
    }
}
