/*
 * A shop slot that shows one runic for sale and sells it when the player drags it out. refreshSlot
 * picks a runic by a tier roll or takes a given one, setItem spawns it on the tile, and loseObject
 * turns the removal into a purchase, refusing the move when the purchase fails. The slot is marked
 * invalid and shop-only, so stock placed here skips population, grid effects and the kinds list.
 */
using TMPro;
using UnityEngine;

public class shopGrid : baseGrid
{
    public runic inSlotItem;
    public runicsAtlas theAtlas;
    public int price;
    public TextMeshProUGUI priceText;
    public runic runic;
    // Start is called before the first frame update
    void Awake()
    {
        // Both flags are set before base.Awake, and both must hold before acceptObject runs in
        // setItem.
        isShopGrid = true;
        isValidGrid = false;
        theAtlas = GameObject.Find("atlasManager").GetComponent<runicsAtlas>();
        base.Awake();
    }

    void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void setItem(runicData item)
    {
        if (inSlotItem != null) Destroy(inSlotItem.gameObject);
        // placedObject is cleared first so acceptObject takes the new runic without evicting the
        // old one through loseObject, which would trigger a purchase.
        placedObject = null;
        // The ID is written to the template runic so the clone made next carries it.
        runic.runicID = item.runicID;
        runic.inShopOrLibrary = true;

        inSlotItem = Instantiate(runic, new Vector3(transform.position.x, transform.position.y, -0.2f), Quaternion.identity);
        inSlotItem.transform.localScale = new Vector3(3.2f, 3.2f, 0.1f);
        acceptObject(inSlotItem);
        price = utils.calculatePrice(item.tier);
        priceText.text = "$ " + price.ToString();
    }

    private void resetItemInfo() {
        if (inSlotItem != null) {
            price = utils.calculatePrice(inSlotItem.tier);
            priceText.text = "$ " + price.ToString();
        }
    }

    public void refreshSlot(runicData r = null)
    {
        if (r == null) {
            // The roll from 0 to 99 and drawChance decide a tier from 1 up. The tier is a 1-based
            // index into the atlas lists, and a tier above 5 is logged and leaves the slot as it
            // is.
            int tier = utils.decideTier(Random.Range(0, 100), playermanager.drawChance);
            if (tier > 5) {
                Debug.LogError("error: has tier > 5");
                return;
            }

            int range = theAtlas.runicLibraryByTier[tier - 1].Count;
            int selected = Random.Range(0, range);

            setItem(theAtlas.runicLibraryByTier[tier - 1][selected]);
        } else {
            setItem(r);
        }
    }

    /// <summary>
    /// During the tutorial, only the runic named for the current step can be bought, and the step
    /// moves on only for a buy the player can pay for; any other buy is refused.
    /// </summary>
    public bool purchase()
    {
        if (!playermanager.doneTutorial && playermanager.canUseCash(price)) {
            if (playermanager.tutorialState == 15 && ((runic)placedObject).runicID == "Vanguard") {
                playermanager.narrativeStep();
            } else if (playermanager.tutorialState == 16 && ((runic)placedObject).runicID == "FrostElemental") {
                playermanager.narrativeStep();
            } else if (playermanager.tutorialState == 20 && ((runic)placedObject).runicID == "Hunter") {
                playermanager.narrativeStep();
            } else if (playermanager.tutorialState == 25 && ((runic)placedObject).runicID == "Vanguard") {
                playermanager.narrativeStep();
            } else if (playermanager.tutorialState == 32 && ((runic)placedObject).runicID == "Skeleton Archer") {
                playermanager.narrativeStep();
            } else if (playermanager.tutorialState == 37 && ((runic)placedObject).runicID == "Engineer") {
                playermanager.narrativeStep();
            } else if (playermanager.tutorialState == 46 && ((runic)placedObject).runicID == "Lightning Elemental") {
                playermanager.narrativeStep();
            } else if (playermanager.tutorialState == 60 && (((runic)placedObject).runicID == "TidalCaller" || ((runic)placedObject).runicID == "Serpant")) {
                playermanager.narrativeStep();
            } else {
                return false;
            }
        }

        // Needs both enough cash and room to acquire; the runic is taken before the cash is spent.
        if (playermanager.canUseCash(price) && playermanager.checkCanAcquire(inSlotItem)) {
            playermanager.acquireRunic(inSlotItem);
            playermanager.useCash(price);
            priceText.text = "--";
            return true;
        }
        return false;
    }

    public override bool loseObject(placeableObject po)
    {
        if (!purchase())
        {
            return false;
        }
        if (po.Equals(placedObject))
        {
            placedObject = null;
            // inSlotItem is dropped so the next setItem doesn't destroy the bought runic.
            inSlotItem = null;
        }
        return true;
    }
}
