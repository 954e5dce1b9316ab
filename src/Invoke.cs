using UnityEngine;

/// <summary>
/// Shortens cooldowns of all learned abilities by 1 to 4 by level.
/// </summary>
public class Invoke : skill
{
    // Start is called before the first frame update
    void Start()
    {
        
        xAmount = new float[4]{1,2,3,4};
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public override void activate()
    {
        
        foreach(abstractAbility ability in playermanager.ownedAbilities)
        {
            // Level-0 abilities are not learned and are skipped.
            if(ability.skillLevel > 0)
            {
                ability.doCoolDown(xAmount[level-1]);
            }
            
        }
    }
}
