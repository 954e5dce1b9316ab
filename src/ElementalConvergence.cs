/*
 * Elemental skill that regenerates mana on every owned runic at the end of each second. Activating
 * it raises element vitality.
 */
using UnityEngine;

public class ElementalConvergence : skill
{
    // Start is called before the first frame update
    void Start()
    {
        
        xAmount = new float[4] {0.5f,1,1.5f,2};
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public override void triggerEndOfSec()
    {
        // Mana per second runs from 0.5 to 2 by level. Only the second vitality threshold matters
        // here, and passing it adds 0.5, so level 2 becomes 1.5.
        float gainedManaPerSec = xAmount[level - 1];
        if (Owner.getSkillBoost() > Elemental.vitalityBuffThresholds[1])
        {
            gainedManaPerSec += 0.5f;
        }
        // Every runic the player owns regenerates, not only the owner.
        foreach (runic r in playermanager.ownedRunics)
        {
            r.regenMana(gainedManaPerSec);
        }
    }

    public override void activate()
    {
        // Scales the base 20 by the Elemental kind's level entry before adding it to vitality.
        float boost = 20;
        abstractKind kind_ = (abstractKind)playermanager.kindsList["Elemental"];
        if (kind_ != null)
        {
            boost *= kind_.xAmount[kind_.kindLevel];
        }
        playermanager.setElementVitality(boost + playermanager.elementVitality);
    }
}
