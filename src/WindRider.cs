/*
 * This stat aura covers the 5×5 square centred on the owner, whose 25 offsets are listed in Start.
 * Every covered cell gets the same vector, xAmount / 100 in the fourth slot and yAmount / 100 in
 * the fifth, which is 0.30 and 0.20 at level 1. The side offset x is ignored.
 */
using UnityEngine;

public class WindRider : skill
{
    // Start is called before the first frame update
    void Start()
    {
        xAmount = new float[] { 30, 35, 40, 45 };
        yAmount = new float[] { 20, 25, 30, 35 };
        gridEffects = new int[,] { { 0, 0 }, { 1, 0 }, { -1, 0 }, { 1, 1 }, { -1, -1 }, { 0, 1 }, { 0, -1 }, { -1, 1 }, { 1, -1 }, { 2, -2 }, { 2, -1 }, { 2, 0 }, { 2, 1 }, { 2, 2 }, { -2, -2 }, { -2, -1 }, { -2, 0 }, { -2, 1 }, { -2, 2 }, { -1, 2 }, { 0, 2 }, { 1, 2 }, { -1, -2 }, { 0, -2 }, { 1, -2 }, };

        base.Start();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void applyStatsBonusToGrid(baseGrid g, int magnitude, int x)
    {
        float[] bonus = { 0f, 0f, 0f, xAmount[level - 1] / 100, yAmount[level - 1] / 100, 0f };
        g.editStatsBonus(bonus, magnitude);
    }
}
