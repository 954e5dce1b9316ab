using TMPro;
using UnityEngine;

/// <summary>
/// A panel listing items: spoils revealed after a game or from a shop chest, owned runes.
/// </summary>
public class itemPanel : MonoBehaviour
{
    /// <summary>
    /// The item shown for a spoil: a text, named after the spoil's kind on the panel.
    /// </summary>
    public TextMeshProUGUI spoilItem;

    /// <summary>
    /// Adds an item showing the spoil (its name and quantity, in its colour) and returns the item
    /// object.
    /// </summary>
    public GameObject getItem(spoilData spoil)
    {
        TextMeshProUGUI item = Instantiate(spoilItem, transform);
        string key = spoil.spoilKind.ToString();
        item.gameObject.name = key;
        item.text = ((description)runicsAtlas.spoilsTextAtlas[key]).name + " " + utils.floatToStr(spoil.quantity, true, true);
        item.color = spoil.color;
        return item.gameObject;
    }

    /// <summary>
    /// The item shown for a rune (runeItem) and the rune placed on the rune page (rune).
    /// </summary>
    public runeItem runeItem;
    public GameObject rune;

    /// <summary>
    /// Adds an item showing the rune, named after its runeSpoilID, and returns the item object.
    /// An equipped rune sits on the rune page instead: no item is added and the rune prefab is
    /// returned, which updateEquippedRunes clones onto the rune's slot.
    /// </summary>
    public GameObject getItem(runeData rd, bool draggable, bool equipped)
    {
        if (equipped)
        {
            return rune;
        }
        runeItem item = Instantiate(runeItem, transform);
        item.gameObject.name = rd.runeSpoilID;
        item.runeData = rd;
        item.draggable = draggable;
        item.resetItemInfo();
        return item.gameObject;
    }

    public void removeAllItems()
    {
        utils.destroyChildren(transform);
    }
}
