/*
 * Mines at the end of every wave. minePower follows the level table: Awake sets it and setLevel
 * refreshes it after the base clamp.
 */
using UnityEngine;

public class Masterwork : skill
{
    void Awake()
    {
        xAmount = new float[] { 100, 200, 300, 400 };
        minePower = xAmount[level - 1];
        Start();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void setLevel(int level)
    {
        base.setLevel(level);

        minePower = xAmount[level - 1];
    }

    public override void triggerEndOfWave()
    {
        mine();
    }
}
