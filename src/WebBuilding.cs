/*
 * On every enemy spawn, a valid owner may strike the new enemy with a shot carrying stun,
 * vulnerable and weak, each with xAmount stacks. Bosses are always hit; other enemies are hit with
 * a yAmount percent chance.
 */
using UnityEngine;

public class WebBuilding : skill
{
    // Start is called before the first frame update
    void Start()
    {
        damageBonus = new float[] { 3.0f, 4.0f, 5.0f, 6.0f };
        xAmount = new float[] { 3, 6, 9, 12 };
        yAmount = new float[] { 25, 30, 35, 40 };

        base.Start();
    }

    // Update is called once per frame
    void Update()
    {

    }
    public override void onEnemySpawn(Enemy e)
    {
        base.onEnemySpawn(e);

        if (!Owner.getValidity())
        {
            return;
        }

        // A non-boss is hit when the roll falls below yAmount / 100, which is a 25% chance at
        // level 1.
        if (e.isBoss || Random.Range(0f, 1f) < yAmount[level - 1] / 100)
        {


            power stunPower = ScriptableObject.CreateInstance<stun>();
            stunPower.stacks = (int)xAmount[level - 1];
            stunPower.source = Owner;

            attackmodifier m = Owner.getAttackModifier();
            m.powerApplied.Add(stunPower);

            // Each power is its own instance with the same stack count taken from xAmount.
            power vulnerablePower = ScriptableObject.CreateInstance<vulnerable>();
            vulnerablePower.stacks = (int)xAmount[level - 1];
            vulnerablePower.source = Owner;
            m.powerApplied.Add(vulnerablePower);

            power weakPower = ScriptableObject.CreateInstance<weak>();
            weakPower.stacks = (int)xAmount[level - 1];
            weakPower.source = Owner;
            m.powerApplied.Add(weakPower);

            // Example: at level 3 and attack 10, the first argument is 10 × 5 = 50 and the shot
            // carries 9 stacks of each power.
            Owner.attackAction(Owner.attack * damageBonus[level - 1], m, e.gameObject, false, true, false, new bulletEffect(Color.white, 5f));
        }
    }
}
