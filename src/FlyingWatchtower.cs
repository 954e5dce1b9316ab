using UnityEngine;
using System;

[Serializable]
public class FlyingWatchtower : skill
{
    // Start is called before the first frame update
    void Start()
    {
        specialBulletSpeed = 10;
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public override void activate() {}
    /// <summary>
    /// The skill has no active effect; when it is applied to a runic, that runic becomes
    /// intangible.
    /// </summary>
    public override void onApplyedToRunic()
    {
        // Stacks and source are left at their defaults.
        power grantpower = ScriptableObject.CreateInstance<intangible>();
        Owner.applyPower(grantpower);
        
    }
}
