/*
 * Drives a fill-image health bar that shows overflow above 100% as coloured layers, and rebuilds a
 * row of power icons beside it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class healthBarManager : MonoBehaviour
{
    public Image healthBar;
    public Image healthBarBG;
    public Color healthBarBaseColor; 
    public Color BGBaseColor;

    public GameObject powersIndicator;
    public GameObject powersIndicateImage;
    public List<GameObject> allPowerIndicateImages = new List<GameObject>();

    /// <summary>
    /// Colour channels are 0 to 1 here, so 0-255 values are divided by 255.
    /// </summary>
    Color[] colorStacks = new Color[]{Color.green, new Color(1f, 0f, 211f / 255f, 128f / 255f), new Color(0f, 1f, 14f / 255f, 128f / 255f), Color.yellow, new Color(1f, 127f / 255f, 0f, 128f / 255f)};

    private void Awake()
    {
        healthBarBaseColor = healthBar.color;
        BGBaseColor = healthBarBG.color;
        // Slot 0 is the bar's own colour, so the first overflow layer sits over the normal bar
        // colour.
        colorStacks[0] = healthBarBaseColor;
    }

    // Update is called once per frame
    void Update()
    { 
    }

    public void setHealthBar(float percentage)
    {
        if (percentage <= 1f)
        {
            healthBar.fillAmount = percentage;
            healthBar.color = healthBarBaseColor;
            healthBarBG.color = BGBaseColor;
        }
        else
        {
            // Above 1, the bar shows the fractional part over a background in the previous layer's
            // colour. For example, 2.3 fills 0.3 in colorStacks[2] over colorStacks[1], and
            // exactly 2.0 fills fully in colorStacks[1] over colorStacks[0]. Layers cap at 4, so
            // any value above 4 uses colorStacks[4] over colorStacks[3].
            healthBar.fillAmount = percentage % 1f;
            if (percentage % 1f == 0)
            {
                healthBar.fillAmount = 1f;
                percentage -= 1f; 
            }
            int stacks = (int)percentage;
            if (stacks > 4) stacks = 4;
            healthBarBG.color = colorStacks[stacks-1];
            healthBar.color = colorStacks[stacks];
        }
    }

    public void setHealthBar(float percentage, System.Collections.ArrayList powers, bool showStacks = false) {
        setHealthBar(percentage);
        // Old indicators are destroyed and the list emptied before one new icon is added per
        // power; each element of powers must be a power.
        foreach (GameObject g in allPowerIndicateImages) {
            Destroy(g.gameObject);
        }
        allPowerIndicateImages.Clear();
        foreach (power p in powers) {
            GameObject indicate = Instantiate(powersIndicateImage, powersIndicator.transform);
            allPowerIndicateImages.Add(indicate);
            indicate.GetComponent<Image>().sprite = p.powerSprite;
            indicate.GetComponent<Image>().color = p.getPowerIndicatorColor();

            GameObject stack = indicate.transform.Find("stacks").gameObject;
            if (showStacks) {
                stack.SetActive(true);
                stack.GetComponent<TextMeshProUGUI>().text = utils.floatToStr(p.stacks, true, true);
            } else {
                stack.SetActive(false);
            }
        }
    }

    public void setBarColor(Color color)
    {
        healthBar.color = color;
        // This also becomes the colour restored by later setHealthBar calls at or below 1.
        healthBarBaseColor = color;
    }
}
