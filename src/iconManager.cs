using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The component on the Resources "UIResources/icon" prefab; the thing an icon stands for fills
/// it in after the icon is instantiated.
/// </summary>
public class iconManager : MonoBehaviour
{
    public Image icon;

    public void setIconInfo(runicData r)
    {

    }

    public void setIconInfo(skill s)
    {

    }

    /// <summary>
    /// Shows the skill's title with its icon; used for the skill icon of the runic info panel.
    /// </summary>
    public void enableTitle(skill s)
    {

    }
}
