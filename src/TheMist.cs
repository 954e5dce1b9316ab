/*
 * Slows element vitality decay and, when activated, adds vitality in the same way as RageFire.
 */
using UnityEngine;

public class TheMist : skill
{
    // Start is called before the first frame update
    void Start()
    {
        xAmount = new float[] { 10, 20, 30, 40 };

        base.Start();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override float calculateElementVitalityDecayAmount(float amount)
    {
        // Example: an amount of 0.5 at level 2 gives 1 - 0.5 × (1 - 0.2) = 0.6.
        return 1 - (1 - amount) * (1 - xAmount[level - 1] / 100f);
    }

    public override void activate()
    {
        float boost = 20f;

        abstractKind tempkind = (abstractKind)playermanager.kindsList["Elemental"];

        if (tempkind != null)
        {
            boost *= tempkind.xAmount[tempkind.kindLevel];
        }

        playermanager.setElementVitality(boost + playermanager.elementVitality);
    }
}
