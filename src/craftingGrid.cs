using System.Collections.Generic;
using UnityEngine;

public class craftingGrid : baseGrid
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
    /// The runic is paid for at its sell price, destroyed and dropped from ownedRunics; its tile is
    /// not cleared here.
    /// </summary>
    public void craftObject(placeableObject po) {
        playermanager.getCash(po.calculateSellPrice());
        Destroy(po.gameObject);
        playermanager.ownedRunics.Remove(po);
    }
}
