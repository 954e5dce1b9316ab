/*
 * Passive skill that adds flat attack and attack speed to the owner, both set by level.
 */
using System;
using UnityEngine;

[Serializable]
public class Deft : skill
{
    new private void Awake()
    {
        xAmount = new float[4] { 6,12,24,48 };
        yAmount = new float[4] { 0.3f, 0.4f ,0.5f,0.6f};
        type = SkillTriggerType.passive;
        
        hasStatsBonus = true;
        Start();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Flat attack doubles with each level, from 6 up to 48, and is added to statsBonus slot 0.
    /// </summary>
    public override float getAttackBonus()
    {
        return statsBonus[0] + xAmount[level - 1];
    }
    /// <summary>
    /// Attack speed comes from statsBonus slot 4 plus 0.3 to 0.6 depending on level.
    /// </summary>
    public override float getAttackSpeedBonus()
    {
        return statsBonus[4] + yAmount[level - 1];
    }
}
