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
    /// Adds an item for the rune and returns the item object. updateEquippedRunes clones the
    /// returned object as the rune placed on the rune page, so it must carry a rune component.
    /// </summary>
    public GameObject getItem(runeData rune, bool draggable, bool equipped)
    {
        return null;
    }

    public void removeAllItems()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
    }
}
