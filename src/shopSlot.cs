/*
 * Shop slot UI that shows a random runic from the atlas with its tier-based price, and lets the
 * player buy it. A purchase needs both enough cash and permission to acquire that runic; a
 * successful purchase hides the slot.
 */
using TMPro;
using UnityEngine;

public class shopSlot : MonoBehaviour
{
    // Start is called before the first frame update
    public TextMeshProUGUI itemName;
    public TextMeshProUGUI itemPrice;
    public iconHolder iconholder;
    public runicData inSlotItem;
    public runicsAtlas theAtlas;
    public playerManager playermanager;
    public int price;
    /// <summary>
    /// The player manager is looked up by object name once, at start.
    /// </summary>
    void Start()
    {
        playermanager = GameObject.Find("implicitPlayer").GetComponent<playerManager>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Does nothing when the slot is empty. Otherwise it sets the name, the price recomputed from
    /// tier, and the icon.
    /// </summary>
    void resetItemInfo()
    {
        if(inSlotItem != null)
        {
            itemName.text = inSlotItem.runicID;
            this.price = utils.calculatePrice(inSlotItem.tier);
            itemPrice.text = "$ " + price.ToString();
            iconholder.generateIcon(inSlotItem);
        }
        
    }

    public void setItem(runicData item)
    {
        inSlotItem = item;
        resetItemInfo();
    }

    /// <summary>
    /// Picks an entry uniformly from the atlas library, so repeats across slots are possible.
    /// </summary>
    public void refreshSlot()
    {
        int index = Random.Range(0, theAtlas.library.Count);
        setItem(theAtlas.library[index]);
    }
    public void purchase()
    {
        // The runic is acquired before the cash is taken. A failed check leaves both the cash and
        // the slot unchanged.
        if (playermanager.canUseCash(price)){
            if (playermanager.checkCanAcquire(inSlotItem.runicID)){
                playermanager.acquireRunic(inSlotItem.runicID);
                playermanager.useCash(price);
                this.gameObject.SetActive(false);
            }
        }
    }
}
