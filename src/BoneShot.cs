using UnityEngine;

/// <summary>
/// Fires a fan of bullets spaced 6 degrees apart and centred on the aim direction.
/// </summary>
public class BoneShot : skill
{
    // Start is called before the first frame update
    void Start()
    {
        damageBonus = new float[] {2,3,4,5};
        xAmount = new float[4] {9,11,13,15};
        specialBulletSpeed = 15;
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public override void activate()
    {
        attackmodifier modifier = Owner.getAttackModifier();
        for (int i = 0; i < xAmount[level - 1];i++)
        {
            // Offsets run from -n/2 upward; e.g. 9 shots give offsets -4..4, spanning ±24 degrees.
            int shootPoint_ = i-(int)(xAmount[level - 1]/2);
            Owner.targetlessAttack(Owner.attack * damageBonus[level - 1],specialBulletSpeed, shootPoint_ * 6 * Mathf.Deg2Rad,modifier,false);
        }
    }

}
