/*
 * Activation fires one shot that arrives instantly and applies poison, with poison stacks scaled
 * by the owner's attack and the skill level.
 */
using UnityEngine;

public class ShimmerDust : skill
{
    // Start is called before the first frame update
    void Start()
    {
        damageBonus = new float[] { 0.2f, 0.3f, 0.4f, 0.5f };

        specialBulletSpeed = 20;

        base.Start();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void activate()
    {
        power poisonPower = ScriptableObject.CreateInstance<poison>();
        // Example: level 3 and attack 25 give (int)(0.4 × 25) = 10 stacks.
        poisonPower.stacks = (int)(damageBonus[level - 1] * Owner.attack);
        poisonPower.source = Owner;

        attackmodifier m = Owner.getAttackModifier();
        m.powerApplied.Add(poisonPower);
        // Raises the fifth grantee slot to at least 1.5 without lowering a larger value already on
        // the modifier.
        m.specialAttackGrantee[4] = Mathf.Max(1.5f, m.specialAttackGrantee[4]);
        Owner.attackAction(1.0f, m, null, true, false, false, new bulletEffect(Color.green, specialBulletSpeed, Resources.Load("bulletEffects/Pastery", typeof(Sprite)) as Sprite, bulletMoveType.instantArrive));
    }
}
