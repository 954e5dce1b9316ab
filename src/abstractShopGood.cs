/*
 * A shop entry that can be bought either with souls or with one crystal of type
 * crystalTypeRequired. Update re-checks affordability every frame and rewrites the button labels
 * using TextMeshPro sprite tags. onPurchased spends the chosen currency. On success it shows the
 * item panel, sets the player's spoil count and has the game manager run its uncover coroutine at
 * chestSpoilLevel on that panel. closeShopItemPanel empties and hides the panel again.
 */
using UnityEngine;

using UnityEngine.UI;
using TMPro;

public class abstractShopGood : MonoBehaviour
{

    public int chestSpoilLevel = 20;
    public int spoilQuantity = 10;
    public GameObject shopItemPanel;
    public float soulRequired = 1000;
    public playerManager player;

    public gameManager gamemanager;

    public int crystalTypeRequired;
    public Button purchaseButton1;
    public TextMeshProUGUI purchaseButtonText1;
    public TextMeshProUGUI purchaseButtonText2;
    
    public TextMeshProUGUI spoilLevelText;
    public TextMeshProUGUI spoilQuantityText;

    public Button purchaseButton2;

    private void Start(){
        updateTexts();
    }
    void Update()
    {   
        purchaseButton1.interactable = player.canAffordSoul(soulRequired);
        purchaseButton2.interactable = player.canAffordCrystal(1, crystalTypeRequired);
        
        purchaseButtonText1.text = "<sprite=\"soul\" index=0>" + utils.floatToStr(soulRequired, true, true, true);
        // Example: with crystalTypeRequired 2 the label uses sprite "crystal3", tinted with
        // runic.qualityColorStrings[2], then " 1 (n)", where n is how many crystals of type 2 the
        // player owns.
        purchaseButtonText2.text = "<sprite=\"crystal" + (crystalTypeRequired + 1).ToString() + "\" index=0 color=\"" + runic.qualityColorStrings[crystalTypeRequired] + "\"> " + 1.ToString()+ " (" + (player.crystals[crystalTypeRequired]).ToString() + ")";
        if(spoilLevelText != null){
            spoilLevelText.text = "LV" + chestSpoilLevel.ToString();
        }
        if(spoilQuantityText != null){
            spoilQuantityText.text = "x" + spoilQuantity.ToString();
        }
        
    }

    public void updateTexts(){
        
    }
    /// <summary>
    /// purchaseType 0 pays with souls and 1 pays with one crystal; any other value leaves success
    /// false, so nothing happens.
    /// </summary>
    public virtual void onPurchased(int purchaseType = 0){
        bool success = false;
        if(purchaseType == 0){
            success = player.useSoul(soulRequired);
        }
        if(purchaseType == 1){
            success = player.useCrystal(1, crystalTypeRequired);
            updateTexts();
        }

        if(success){
            shopItemPanel.SetActive(true);
            // numSpoils is assigned before the uncover coroutine is started on the game manager.
            player.numSpoils = spoilQuantity;
            gamemanager.StartCoroutine(gamemanager.uncover(shopItemPanel.GetComponentInChildren<itemPanel>(), chestSpoilLevel, false, null, null));
        }
    }

    public void closeShopItemPanel(){
        // The panel's items are removed before it is hidden, so the next purchase starts with an
        // empty panel.
        shopItemPanel.GetComponentInChildren<itemPanel>().removeAllItems();
        shopItemPanel.SetActive(false);
    }
}
