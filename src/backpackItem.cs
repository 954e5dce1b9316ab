using UnityEngine;

/// <summary>
/// Base of everything shown as an item in a panel: hand cards (cardManager), equipment and runes.
/// </summary>
public class backpackItem : MonoBehaviour
{
    /// <summary>
    /// Refreshes the item's face (name, description, image) from the data it holds.
    /// </summary>
    public virtual void resetItemInfo()
    {

    }

    /// <summary>
    /// Gives the item its card data; subclasses then call resetItemInfo.
    /// </summary>
    public virtual void setItem(carddata data)
    {

    }
}
