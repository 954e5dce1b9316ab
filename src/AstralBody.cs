using UnityEngine;

/// <summary>
/// Active skill that gives its owner absorb stacks when it fires.
/// </summary>
public class AstralBody : skill
{
    // Start is called before the first frame update
    void Start()
    {
        xAmount = new float[4]{3,4,5,6};
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public override void activate()
    {
       power grantpower = ScriptableObject.CreateInstance<absorb>();
       // Level 1 to 4 maps to index 0 to 3, giving 3, 4, 5 or 6 stacks.
       grantpower.stacks = (int)xAmount[level - 1];
       grantpower.source = Owner;
       Owner.applyPower(grantpower); 
    }
}
