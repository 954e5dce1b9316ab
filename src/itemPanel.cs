using UnityEngine;

/// <summary>
/// A panel listing items: spoils revealed after a game or from a shop chest, owned runes.
/// </summary>
public class itemPanel : MonoBehaviour
{
    /// <summary>
    /// Adds an item showing the spoil and returns the item object.
    /// </summary>
    public GameObject getItem(spoilData spoil)
    {
        return null;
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

    }
}
