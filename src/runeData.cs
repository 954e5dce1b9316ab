using System;
using UnityEngine;

/// <summary>
/// A rune the player owns. It is saved in playerData.ownedRunes through JsonUtility, so its state
/// is kept in public fields.
/// </summary>
[Serializable]
public class runeData
{
    /// <summary>
    /// The score of the game that gave the rune.
    /// </summary>
    public float score;
    /// <summary>
    /// Key into runicsAtlas.spoilsTextAtlas.
    /// </summary>
    public string runeSpoilID = "";
    /// <summary>
    /// The rune page slot it sits in, counted from 1; 0 when not equipped.
    /// </summary>
    public int equipped = 0;

    public runeData(float score)
    {
        this.score = score;
    }

    public void calcLevel()
    {

    }

    /// <summary>
    /// Rune energy needed for the next upgrade.
    /// </summary>
    public float calcUpgradeCost()
    {
        return 0;
    }

    /// <summary>
    /// Rune energy gained by shattering the rune.
    /// </summary>
    public float calcShatterGain()
    {
        return 0;
    }

    public void upgrade()
    {

    }

    public void shatter()
    {

    }

    public Sprite getRuneSprite()
    {
        return null;
    }

    public Color getRuneColor()
    {
        return Color.white;
    }

    public string parseRuneDescription()
    {
        return "";
    }
}
