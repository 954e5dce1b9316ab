/*
 * A star-priced card pack entry. Its button is enabled only when the player has at least one star
 * and the game manager reports at least one available card pack. A purchase of type 0 calls
 * purchaseBonusCard(1), and other types are ignored.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class cardPackShopGood : abstractShopGood
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        purchaseButton1.interactable = (player.getCurrentStars()>=1 && gamemanager.getAvaliableCardPack().Count > 0);
        
        purchaseButtonText1.text = "<sprite=\"star\" index=0>1";
        if(spoilLevelText != null){
            spoilLevelText.text = "LV" + chestSpoilLevel.ToString();
        }
        if(spoilQuantityText != null){
            spoilQuantityText.text = "x" + spoilQuantity.ToString();
        }
        
    }

    /// <summary>
    /// Unlike the base class, this spends no souls or crystals here and opens no item panel.
    /// </summary>
    public override void onPurchased(int purchaseType = 0){
        if(purchaseType == 0){

            player.purchaseBonusCard(1);
        }
    }
}
