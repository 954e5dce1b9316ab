using UnityEngine;

/// <summary>
/// A rune placed on the rune page, dragged like any placeable object; runedata is the owned rune
/// it shows. Dropped on a slot it is equipped there, dropped elsewhere it goes back to the owned
/// runes; right-clicked it is shown in the rune panel.
/// </summary>
public class rune : placeableObject
{
    public runeData runedata;

    public float calcUpgradeCost()
    {
        return runedata.calcUpgradeCost();
    }

    public float calcShatterGain()
    {
        return runedata.calcShatterGain();
    }

    public void upgrade()
    {
        runedata.upgrade();
    }

    public void shatter()
    {
        leaveSlot();
        Destroy(gameObject);
        runedata.shatter();
    }

    /// <summary>
    /// Takes the rune off the page, back to the owned runes.
    /// </summary>
    public void putBack()
    {
        runedata.equipped = 0;
        leaveSlot();
        Destroy(gameObject);
        playermanager.savePlayerData();
        uimanager.enableRunePage(playermanager);
    }

    void leaveSlot()
    {
        foreach (runeSlot s in playermanager.ownedRunePage.allRuneSlots)
        {
            if (s.placedRune == this)
            {
                s.placedRune = null;
            }
        }
    }

    /// <summary>
    /// The rune's image in its colour.
    /// </summary>
    public override void setImage()
    {
        SpriteRenderer sr = iconImage.GetComponent<SpriteRenderer>();
        sr.sprite = runedata.getRuneSprite();
        sr.color = basecolor = runedata.getRuneColor();
    }

    /// <summary>
    /// Equipped on the slot under the mouse (a locked slot refuses it), else back to the owned
    /// runes; either way the choice is saved and the page shown again.
    /// </summary>
    public override void endDragging()
    {
        isdragging = false;
        gamemanager.isDraggingObject = false;
        Vector3 at = utils.mouse2World(theCamera, Input.mousePosition);
        leaveSlot();
        runedata.equipped = 0;
        foreach (runeSlot s in playermanager.ownedRunePage.allRuneSlots)
        {
            if (utils.distanceFrom(s.transform.position, at) < 1.75f)
            {
                s.acceptRune(this);
            }
        }
        if (runedata.equipped == 0)
        {
            putBack();
            return;
        }
        playermanager.savePlayerData();
        uimanager.enableRunePage(playermanager);
    }

    public override void selectOrUnselect()
    {
        if (selected)
        {
            unselect();
        }
        else
        {
            select();
        }
    }

    /// <summary>
    /// The only selected rune, shown in the rune panel.
    /// </summary>
    public override void select()
    {
        foreach (runeSlot s in playermanager.ownedRunePage.allRuneSlots)
        {
            if (s.placedRune != null)
            {
                s.placedRune.unselect();
            }
        }
        selected = true;
        runeDisplayManager display = uimanager.runeDisplay;
        display.loseSelected();
        display.gameObject.SetActive(true);
        display.updateDisplay(this);
    }

    public override void unselect()
    {
        selected = false;
        runeDisplayManager display = uimanager.runeDisplay;
        if (display.selectedRune == this)
        {
            display.loseSelected();
            display.gameObject.SetActive(false);
        }
    }
}
