/*
 * Skill that supplies a fixed extra-attack grantee vector with a single 1 in slot 3.
 */
using System;
using UnityEngine;

[Serializable]
public class Befall : skill
{
    new private void Awake()
    {
        specialAttackGrantee = new float[6] {0,0,0,1,0,0};
        xAmount = new float[4]{1,2,3,4};
        specialBulletSpeed = 10;
        Start();
        hasAttackGrantees = true;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// The same array is returned at every level.
    /// </summary>
    public override float[] getAttackGranteeBonus()
    {
        return specialAttackGrantee;
    }
}
