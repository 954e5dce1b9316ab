using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// The component on the Resources "UIResources/icon" prefab; the thing an icon stands for fills
/// it in after the icon is instantiated.
/// </summary>
public class iconManager : MonoBehaviour
{
    public Image icon;
    /// <summary>
    /// The name under the icon; hidden until enableTitle.
    /// </summary>
    public TextMeshProUGUI title;

    public void setIconInfo(runicData r)
    {
        icon.sprite = r.image;
    }

    public void setIconInfo(skill s)
    {
        icon.sprite = s.skillImage;
    }

    public void setIconInfo(abstractKind k)
    {
        icon.sprite = Resources.Load("kindsImages/" + k.kindID, typeof(Sprite)) as Sprite;
    }

    /// <summary>
    /// Shows the skill's title with its icon; used for the skill icon of the runic info panel.
    /// </summary>
    public void enableTitle(skill s)
    {
        title.gameObject.SetActive(true);
        title.text = s.skillName;
    }
}
