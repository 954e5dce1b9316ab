using UnityEngine;

/// <summary>
/// Grants regen and armor to every runic on the 3x3 grid centred on the owner, including itself.
/// </summary>
public class Heaven : skill
{
    // Start is called before the first frame update
    void Start()
    {
        damageBonus = new float[] {1,2,3,4};
        // The nine offsets cover all neighbours plus {0,0} for the owner's own cell.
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
            int[] altx = new int[2] {gridEffects[i,0],gridEffects[i,1]};
            int[] currx = new int[2]{Owner.placedgrid.x,Owner.placedgrid.y};
            int[] addition = utils.calculateEffectGrid(altx,currx);
            // An index of -1 from calculateEffectGrid marks an offset off the map; such cells and
            // cells without a runic are skipped.
            if (addition[0] != -1 && addition[1] != -1 && gamemanager.mapGrids[addition[0]][addition[1]].placedObject != null && gamemanager.mapGrids[addition[0]][addition[1]].placedObject is runic)
            {
                power grantpower = ScriptableObject.CreateInstance<regen>();
                // Regen and armor each get attack times 1 to 4 by level, truncated.
                grantpower.stacks = (int)(damageBonus[level-1]*Owner.attack);
                grantpower.source = Owner;
                ((runic)gamemanager.mapGrids[addition[0]][addition[1]].placedObject).applyPower(grantpower);

                power grantpower2 = ScriptableObject.CreateInstance<armor>();
                grantpower2.stacks = (int)(damageBonus[level-1]*Owner.attack);
                grantpower2.source = Owner;
                ((runic)gamemanager.mapGrids[addition[0]][addition[1]].placedObject).applyPower(grantpower2);
            }
        }
    }
    public override bulletEffect getBulletEffect()
    {
        return new bulletEffect(Color.yellow,8);
    }
    /// <summary>
    /// Each buff this owner grants a runic also adds one random positive atlas power; these are
    /// applied with false, which these skills pass for follow-up powers.
    /// </summary>
    public override void onAppliedPowerTo(power p, creature c)
    {
        base.onAppliedPowerTo(p,c);
        if (c is runic && !p.isDebuff){
            int randomindex_ = Random.Range(0, runicsAtlas.positivePowers.Count);
             
            power gr = utils.DeepCopy(runicsAtlas.positivePowers[randomindex_]);
            gr.stacks = gr.defaultStacks(Owner.attack);
            print(((runic)c).runicID + " " + gr.id);
            gr.source = Owner;
            ((runic)c).applyPower(gr, false);
        }
    }
}
