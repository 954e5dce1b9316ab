/*
 * Skill that calls mine() every time its owner is healed. The mining power follows the skill
 * level.
 */
using System;
using UnityEngine;

[Serializable]
public class BloodSacrifice : skill
{
    new private void Awake()
    {
        xAmount = new float[4] {4,6,8,10};
        minePower = xAmount[level];
        Start();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// minePower is recomputed on each level change, so level 3 mines with power 8.
    /// </summary>
    public override void setLevel(int level)
    {
        base.setLevel(level);
        minePower = xAmount[level-1];
    }

    public override void onHealed(float amount)
    {
        base.onHealed(amount);
        mine();
    }

}
