using System.Collections.Generic;
using UnityEngine;

public class sellGrid : baseGrid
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

    /// <summary>
    /// Anything placed here is sold straight away, after the base method has registered it on this
    /// tile.
    /// </summary>
    public override void acceptObject(placeableObject po) {
        base.acceptObject(po);
        sellObject(po);
    }

    public void sellObject(placeableObject po) {
        playermanager.getCash(po.calculateSellPrice());
        po.remove();
        playermanager.ownedRunics.Remove(po);
    }
}
