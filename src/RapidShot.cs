using UnityEngine;

public class RapidShot : skill
{
    // Start is called before the first frame update
    void Start()
    {
        damageBonus = new float[] { 4.0f, 5.0f, 6.0f, 7.0f };

        specialBulletSpeed = 30;

        base.Start();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void activate()
    {
        attackmodifier m = Owner.getAttackModifier();
        // A single shot of attack times 4 to 7 with a null target.
        Owner.attackAction(Owner.attack * damageBonus[level - 1], m, null, true, false, false, new bulletEffect(Color.green, 30f));
    }
}
