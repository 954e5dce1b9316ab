/*
 * When activated, this skill visits the owner's own cell and its eight neighbours. Each runic
 * found there receives armor and thorns stacks scaled by the owner's attack and the skill level.
 * Start fills the per-level table before running the base Start, and activate reads it at level -
 * 1.
 */
using UnityEngine;

public class MagicHalo : skill
{
    private void Start()
    {
        damageBonus = new float[] { 0.30f, 0.40f, 0.50f, 0.60f };
        // Offsets are relative to the owner's cell, and {0, 0} is the owner itself.
        // utils.calculateEffectGrid turns each offset into map indices, and a result of -1 is
        // skipped.
        gridEffects = new int[,] { { 1, 0 }, { -1, 0 }, { 1, 1 }, { -1, -1 }, { 0, 1 }, { 0, -1 }, { 1, -1 }, { -1, 1 }, { 0, 0 }, };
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

            // Only cells holding a runic receive powers; empty cells and other placed objects are
            // passed over.
            if (r[0] != -1 && r[1] != -1 && gamemanager.mapGrids[r[0]][r[1]].placedObject != null && gamemanager.mapGrids[r[0]][r[1]].placedObject is runic)
            {
                // A new power instance is created for each target and each power type.
                power armorPower = ScriptableObject.CreateInstance<armor>();
                // Example: level 2 and attack 50 give (int)(0.40 × 50) = 20 stacks, because the
                // cast truncates toward zero.
                armorPower.stacks = (int)(damageBonus[level - 1] * Owner.attack);
                armorPower.source = Owner;
                ((runic)gamemanager.mapGrids[r[0]][r[1]].placedObject).applyPower(armorPower);

                power thornsPower = ScriptableObject.CreateInstance<thorns>();
                thornsPower.stacks = (int)(damageBonus[level - 1] * Owner.attack);
                thornsPower.source = Owner;
                ((runic)gamemanager.mapGrids[r[0]][r[1]].placedObject).applyPower(thornsPower);
            }
        }
    }
}
