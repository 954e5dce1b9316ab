/*
 * Active skill that gives regen and armor to every runic in the 3×3 block of grid cells around its
 * owner, the owner's own cell included. While it is owned, each buff its owner applies to a runic
 * also applies one random positive power.
 */
using UnityEngine;

public class Heaven : skill
{
    // Start is called before the first frame update
    void Start()
    {
        damageBonus = new float[] {1,2,3,4};
        // Nine offsets: the eight neighbours plus {0,0}, the owner's own cell.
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
            // A returned coordinate of -1 is treated as no usable cell and skipped.
            int[] r = utils.calculateEffectGrid(currentEffect,currentGridPositions);
            // Empty cells and cells holding anything that is not a runic are skipped.
            if (r[0] != -1 && r[1] != -1 && gamemanager.mapGrids[r[0]][r[1]].placedObject != null && gamemanager.mapGrids[r[0]][r[1]].placedObject is runic)
            {
                power regenPower = ScriptableObject.CreateInstance<regen>();
                // Regen and armor both get damageBonus × attack, truncated. Level 2 with an attack
                // of 10 gives 20 stacks of each.
                regenPower.stacks = (int)(damageBonus[level-1]*Owner.attack);
                regenPower.source = Owner;
                ((runic)gamemanager.mapGrids[r[0]][r[1]].placedObject).applyPower(regenPower);

                power armorPower = ScriptableObject.CreateInstance<armor>();
                armorPower.stacks = (int)(damageBonus[level-1]*Owner.attack);
                armorPower.source = Owner;
                ((runic)gamemanager.mapGrids[r[0]][r[1]].placedObject).applyPower(armorPower);
            }
        }
    }
    public override bulletEffect getBulletEffect()
    {
        return new bulletEffect(Color.yellow,8);
    }
    public override void onAppliedPowerTo(power p, creature c)
    {
        base.onAppliedPowerTo(p,c);
        // Only non-debuff powers landing on a runic trigger this. The extra power is a deep copy
        // of a random positive atlas entry with default stacks.
        if (c is runic && !p.isDebuff){
            int randomIndex = Random.Range(0, runicsAtlas.positivePowers.Count);
             
            power randomPower = utils.DeepCopy(runicsAtlas.positivePowers[randomIndex]);
            randomPower.stacks = randomPower.defaultStacks(Owner.attack);
            print(((runic)c).runicID + " " + randomPower.id);
            randomPower.source = Owner;
            c.applyPower(randomPower, false);
        }
    }
}
