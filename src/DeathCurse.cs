using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Attacks carry enslave stacks of 10 to 25 by level.
/// </summary>
public class DeathCurse : skill
{
    // Start is called before the first frame update
    void Start()
    {
        xAmount = new float[4]{10,15,20,25};
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public override List<power> getPowerInAttack()
    {
        List <power> grant = new List<power>();

        power enslave = ScriptableObject.CreateInstance<enslave>();
        // The local name shadows the power type; CreateInstance still names the type explicitly.
        enslave.stacks = (int)xAmount[level-1];
        enslave.source = Owner;
        grant.Add(enslave);
        return grant;
    }
}
