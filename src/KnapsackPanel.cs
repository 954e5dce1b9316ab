using UnityEngine;

/// <summary>
/// The in-battle backpack (playerManager.knapsackpanel, opened with B): runics and equipment the
/// player got, one item each, named after the runic or the equipment. An item dragged out
/// (DragCardCommand) becomes the runic or the equipment under the mouse.
/// </summary>
public class KnapsackPanel : itemPanel
{
    /// <summary>
    /// The item prefabs, and the prefabs their drag makes.
    /// </summary>
    public cardManager runicItem;
    public equipmentItem equipmentItem;
    public GameObject runic;
    public GameObject equipment;
    public runicsAtlas atlas;
    public playerManager player;

    public void getItem(runicData rd)
    {
        cardManager item = Instantiate(runicItem, transform);
        item.gameObject.name = rd.runicID;
        item.atlas = atlas;
        item.player = player;
        item.setItem(new runicCarddata(rd, 1));
        new DragCardCommand(item.gameObject, runic, gameObject, 0, null, true, false);
    }

    public void getItem(equipmentData data)
    {
        equipmentItem item = Instantiate(equipmentItem, transform);
        item.gameObject.name = data.equipmentID;
        item.atlas = atlas;
        item.player = player;
        item.cost = 0;
        item.itemInfo = data;
        item.resetItemInfo();
        new DragCardCommand(item.gameObject, equipment, gameObject, 0, null, true, false);
    }
}
