/*
 * Active skill that gives focus to every runic in the 3×3 block centred on its owner, the owner
 * included.
 */
using UnityEngine;

public class Howl : skill
{
    // Start is called before the first frame update
    void Start()
    {
        
        xAmount = new float[4]{3,4,5,6};
        // The eight neighbour offsets plus {0,0} for the owner's own cell.
        gridEffects = new int[9,2]{{1,0},{-1,0},{1,1},{-1,-1},{0,1},{0,-1},{1,-1},{-1,1},{0,0}};
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public override void activate()
    {
        for (int i = 0; i < gridEffects.GetLength(0);i++)
        {
            int[] currentEffect = new int[2] {gridEffects[i,0],gridEffects[i,1]};
            int[] currentGridPositions = new int[2]{Owner.placedgrid.x,Owner.placedgrid.y};
            // A coordinate of -1 from the grid helper means the offset is not used.
            int[] r = utils.calculateEffectGrid(currentEffect,currentGridPositions);
            // Focus goes only to cells whose placed object is a runic.
            if (r[0] != -1 && r[1] != -1 && gamemanager.mapGrids[r[0]][r[1]].placedObject != null && gamemanager.mapGrids[r[0]][r[1]].placedObject is runic)
            {
                power grantpower = ScriptableObject.CreateInstance<focus>();
                // Stacks equal the level entry, 3 to 6, so level 2 gives 4 to each runic reached.
                grantpower.stacks = (int)xAmount[level-1];
                ((runic)gamemanager.mapGrids[r[0]][r[1]].placedObject).applyPower(grantpower);
            }
        }
    }
}
