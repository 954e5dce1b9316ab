using UnityEngine;

public class Blessing : skill
{
    // Start is called before the first frame update
    void Start()
    {
        // Passive whose heal tables double each level: 2, 4, 8, 16.
        type = SkillTriggerType.passive;
        float[] grantheal = {2,4,8,16};
        healAmount = grantheal;
        xAmount = grantheal;
        healBonus = new float[] {0.01f,0.01f,0.01f,0.01f};
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Every second, each owned runic is healed a flat amount plus 1% of this owner's max health;
    /// e.g. level 3 with 200 health heals 8 + 2 = 10.
    /// </summary>
    public override void triggerEndOfSec()
    {
        foreach (runic r in playermanager.ownedRunics)
        {
            r.heal(healAmount[level - 1] + Owner.health * healBonus[level - 1]);
        }
    }

}
