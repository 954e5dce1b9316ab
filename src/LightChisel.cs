/*
 * Skill that calls mine() when its owner takes something down, with a mining power of 50 to 200
 * set by level.
 */
using System;
using UnityEngine;

[Serializable]
public class LightChisel : skill
{
    new private void Awake()
    {
        xAmount = new float[4] {50,100,150,200};
        minePower = xAmount[level];
        Start();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Keeps minePower in step with the level, for example 100 at level 2.
    /// </summary>
    public override void setLevel(int level)
    {
        base.setLevel(level);
        minePower = xAmount[level-1];
    }
    public override void onTakeDown()
    {
        mine();
    }
}
