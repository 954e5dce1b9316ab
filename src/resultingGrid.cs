using UnityEngine;

public class resultingGrid : baseGrid
{
    // Start is called before the first frame update
    void Start()
    {
        base.Start();

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public override void acceptObject(placeableObject po) {
        base.acceptObject(po);
    }

    /// <summary>
    /// A runic can leave only if the player can acquire it and acquiring it succeeds. On failure it
    /// stays, and the base cleanup is skipped.
    /// </summary>
    public override bool loseObject(placeableObject po) {
        if (po is runic) {
           if (!playermanager.checkCanAcquire((runic)po)) {
                return false;
            }
           if (!playermanager.acquireRunic((runic)po)) {
                return false;
           }
        }
        return base.loseObject(po);
    }

}
