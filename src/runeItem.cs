using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A rune in a rune panel: its image and name in its colour. Clicked, it is shown in the rune
/// panel; dragged (when draggable), it becomes the rune prefab under the mouse, dropped on a slot
/// or back to the owned runes (rune.endDragging).
/// </summary>
public class runeItem : backpackItem, IPointerClickHandler, IDragHandler, IEndDragHandler
{
    public runeData runeData;
    public bool draggable;
    public Image image;
    public TextMeshProUGUI nameText;
    public playerManager player;
    public runeDisplayManager display;
    rune dragged;

    public override void resetItemInfo()
    {
        image.sprite = runeData.getRuneSprite();
        image.color = nameText.color = runeData.getRuneColor();
        nameText.text = ((description)runicsAtlas.spoilsTextAtlas[runeData.runeSpoilID]).name;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        display.loseSelected();
        display.gameObject.SetActive(true);
        display.updateDisplay(runeData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!draggable)
        {
            return;
        }
        if (dragged == null)
        {
            dragged = Instantiate(player.rune).GetComponent<rune>();
            dragged.runedata = runeData;
            dragged.setImage();
        }
        dragged.transform.position = utils.mouse2World(Camera.main, Input.mousePosition);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (dragged != null)
        {
            dragged.endDragging();
        }
    }
}
