/*
 * A UI card for a runic item. setItem stores its data and cost, resetItemInfo fills the name,
 * description and picture for runic cards, and hovering enlarges the card. doneUsed reports the
 * card to the player and destroys it; DragCardCommand calls it after a committed drop. Subclasses
 * override the click handler and resetItemInfo.
 */
using UnityEngine;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class cardManager : backpackItem, IPointerEnterHandler, IDragHandler, IEndDragHandler,
IPointerExitHandler, IPointerClickHandler
{
    // Start is called before the first frame update

    public int cost = 4;
    public TextMeshProUGUI cardName;
    public runicsAtlas atlas;
    public runicData runicItemInfo;
    public carddata carddata;
    public cardType type;
    public int stars;
    public TextMeshProUGUI costText;
    public TextMeshProUGUI descriptionText;
    public Image cardImage;
    /// <summary>
    /// Resting scale; hovering multiplies it by hoverScale, so with 2 the card becomes 0.36 by 0.36
    /// by 2.
    /// </summary>
    public Vector3 baseSize = new Vector3(0.18f, 0.18f, 1f);
    public float hoverScale = 2f;
    public bool interactable = true;
    public playerManager player;
    public bool hovered;

    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void OnDrag(PointerEventData eventData)
    {
        
    }

    public void OnEndDrag(PointerEventData eventData)
    {
       
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        transform.localScale = baseSize;
        hovered = false;
    }
    public virtual void OnPointerClick(PointerEventData eventData)
    {
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        transform.localScale = baseSize * hoverScale;
        hovered = true;
    }
    public override void resetItemInfo(){
        if (type == cardType.runicCard){
            cardName.text = ((description)atlas.runicTextAtlas[runicItemInfo.runicID]).name;
            descriptionText.text = ((description)atlas.runicTextAtlas[runicItemInfo.runicID]).simple_description;
            cardImage.sprite = Resources.Load("runicResources/"+runicItemInfo.runicID, typeof(Sprite)) as Sprite;
        }
    }
    public override void setItem(carddata data)
    {
        this.carddata = data;
        // Only runicCarddata sets the runic fields and the type; other data just updates the cost
        // and redraws with whatever type is already set.
        if (data is runicCarddata){
            runicItemInfo = ((runicCarddata)data).runicdata;
            stars = ((runicCarddata)data).stars;
            type = cardType.runicCard;
        }
        cost = data.cost;
        costText.text = cost.ToString();
        resetItemInfo();
    }
    public void doneUsed(){
        // The player is notified before Destroy, which takes effect at the end of the frame.
        player.onUseCard(this);
        Destroy(gameObject);
    }
}
