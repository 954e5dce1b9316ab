/*
 * Skill that supplies a fixed grantee vector, 1.5 in slot 4, together with an orange bullet look.
 */
using System;
using UnityEngine;

[Serializable]
public class BreathOfDestruction : skill
{
    new private void Awake()
    {
        Start();
        hasAttackGrantees = true;
        // Slot 4 is the only nonzero value, and it does not change with level.
        specialAttackGrantee = new float[] {0,0,0,0,1.5f,0};
        specialBulletSpeed = 8;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public override float[] getAttackGranteeBonus()
    {
        return specialAttackGrantee;
    }
    public override bulletEffect getBulletEffect()
    {
        return new bulletEffect(new Color(1,106 / 255f,0),8);
    }
}
