using UnityEngine;

/// <summary>
/// Active skill that gives its owner eternity stacks (8 to 11 by level).
/// </summary>
public class EternalSkill : skill
{
    // Start is called before the first frame update
    void Start()
    {
        xAmount = new float[4]{8,9,10,11};
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public override void activate()
    {
       power grantpower = ScriptableObject.CreateInstance<eternity>();
       grantpower.stacks = (int)xAmount[level - 1];
       grantpower.source = Owner;
       Owner.applyPower(grantpower); 
    }
}
