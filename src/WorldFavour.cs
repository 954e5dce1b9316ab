/*
 * When activated, this skill gives every runic in the 5×5 square around the owner, including the
 * owner's own cell, a copy of each positive power listed in runicsAtlas. Each copy gets its
 * default stacks for the owner's attack and records the owner as its source.
 */
using UnityEngine;

public class WorldFavour : skill
{
    // Start is called before the first frame update
    void Start()
    {
        gridEffects = new int[,] { { 0, 0 }, { 1, 0 }, { -1, 0 }, { 1, 1 }, { -1, -1 }, { 0, 1 }, { 0, -1 }, { -1, 1 }, { 1, -1 }, { 2, -2 }, { 2, -1 }, { 2, 0 }, { 2, 1 }, { 2, 2 }, { -2, -2 }, { -2, -1 }, { -2, 0 }, { -2, 1 }, { -2, 2 }, { -1, 2 }, { 0, 2 }, { 1, 2 }, { -1, -2 }, { 0, -2 }, { 1, -2 }, };

        base.Start();
    }

    // Update is called once per frame
    void Update()
    {

    }
    public override void activate()
    {
        for (int i = 0; i < gridEffects.GetLength(0); i++)
        {
            int[] currentEffect = { gridEffects[i, 0], gridEffects[i, 1] };
            int[] currentGridPositions = { Owner.placedgrid.x, Owner.placedgrid.y };
            int[] r = utils.calculateEffectGrid(currentEffect, currentGridPositions);

            // Offsets that come back as -1 are skipped, as are empty cells and non-runic objects.
            if (r[0] != -1 && r[1] != -1 && gamemanager.mapGrids[r[0]][r[1]].placedObject != null && gamemanager.mapGrids[r[0]][r[1]].placedObject is runic)
            {
                runic applying = (runic)(gamemanager.mapGrids[r[0]][r[1]].placedObject);

                foreach (power oripower in runicsAtlas.positivePowers)
                {
                    // The code works on a deep copy instead of the shared atlas entry, whose
                    // stacks and source would otherwise be overwritten below.
                    power copy = utils.DeepCopy(oripower);
                    copy.stacks = copy.defaultStacks(Owner.attack);
                    copy.source = Owner;

                    applying.applyPower(copy, false);
                }
            }
        }
    }

    public override bulletEffect getBulletEffect()
    {
        return new bulletEffect(Color.green, 8f);
    }
}
