/*
 * A card that carries a Bonus instead of a runic. Clicking it while interactable applies the bonus
 * to the player, and setBonus fills a zero-cost label, name, description and image from the bonus
 * id.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
public class abstractBonusCard : cardManager
{
    // Start is called before the first frame update

    public Bonus bonus;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public override void OnPointerClick(PointerEventData eventData)
    {
        if (interactable){
            onselected();
        }
    }
    public virtual void onselected(){
        bonus.onSelected(player);
    }
    public override void resetItemInfo(){
        if (type == cardType.bonusCard){
            // Text and sprite are looked up by bonus id in the static cards text atlas and in the
            // cardImages resources folder.
            cardName.text = ((description)runicsAtlas.cardsTextAtlas[bonus.id]).name;
            descriptionText.text = ((description)runicsAtlas.cardsTextAtlas[bonus.id]).simple_description;
            cardImage.sprite = Resources.Load("cardImages/" + bonus.id, typeof(Sprite)) as Sprite;
        }
    }
    public void setBonus(Bonus bonus){
        this.bonus = bonus;
        type = cardType.bonusCard;
        cost = 0;
        costText.text = cost.ToString();
        resetItemInfo();
    }
}
