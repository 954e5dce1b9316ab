/*
 * Spawns itemNumber copies of the slot prefab in a row under this transform, 18 units apart, gives
 * each the atlas and then refreshes them all. Releasing the D key refreshes every slot again.
 */
using System.Collections.Generic;
using UnityEngine;

public class shopManager : MonoBehaviour
{

    public shopSlot slot;
    public int itemNumber = 5;
    public List<shopSlot> slots = new List<shopSlot>();

    Vector3 startPoint;
    public runicsAtlas theAtlas;
    void Start()
    {
        // Integer division: itemNumber 5 gives -4/2*18 = -36, so slots sit at -36, -18, 0, 18, 36.
        // itemNumber 4 gives -3/2 = -1, so slots sit at -18, 0, 18, 36.
        startPoint = new Vector3(-(itemNumber - 1)/2 * 18, 0,0);

        Vector3 currentPos = startPoint;
        for(int i = itemNumber - 1; i >= 0; i--){
            shopSlot newItem = Instantiate(slot, currentPos, Quaternion.identity, transform);
            newItem.theAtlas = theAtlas;
            newItem.transform.localPosition = currentPos;
            slots.Add(newItem);
            currentPos += new Vector3(18,0,0);
        }
        refresh();

    }

    // Update is called once per frame
    void Update()
    {
        if ( Input.GetKeyUp("d") ){
            refresh();
        }
    }


    public void refresh(){
        foreach(shopSlot s in slots){
            // Slots deactivated elsewhere are shown again before being refilled.
            s.gameObject.SetActive(true);
            s.refreshSlot();
        }
    }
}
