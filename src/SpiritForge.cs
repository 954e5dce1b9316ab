/*
 * This stat aura covers the cells directly left and right of the owner. The base applyGridEffects
 * passes each cell's x offset, and this override picks a different bonus vector for each side.
 */
using UnityEngine;

public class SpiritForge : skill
{
    // Start is called before the first frame update
    void Start()
    {
        xAmount = new float[] { 30, 35, 40, 45 };
        gridEffects = new int[,] { { 1, 0 }, { -1, 0 } };

        base.Start();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void applyStatsBonusToGrid(baseGrid g, int magnitude, int x)
    {

        if (x == 1)
        {
            // The right side gets the level value / 100 in the second slot, 0.30 at level 1. The
            // left side gets it in the first and fourth slots.
            float[] bonus = { 0f, xAmount[level-1]/100, 0f, 0f, 0f, 0f };
            g.editStatsBonus(bonus, magnitude);
        }
        else if (x == -1)
        {
            float[] bonus = { xAmount[level - 1] / 100, 0f, 0f, xAmount[level - 1] / 100, 0f, 0f };
            g.editStatsBonus(bonus, magnitude);
        }
    }
}
