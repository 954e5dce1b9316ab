using System;
using System.Collections.Generic;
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
    /// Key into runicsAtlas.spoilsTextAtlas: "rune" + tier.
    /// </summary>
    public string runeSpoilID = "";
    /// <summary>
    /// The rune page slot it sits in, counted from 1; 0 when not equipped.
    /// </summary>
    public int equipped = 0;
    /// <summary>
    /// 1 to 5: one at a score of 1000, one more each time the score doubles. It is the number of
    /// entries and sets the colour and the upgrade cost.
    /// </summary>
    public int tier = 1;
    public int upgrades = 0;
    /// <summary>
    /// playerManager.runeLevelBase plus the upgrades (calcLevel).
    /// </summary>
    public int level;
    /// <summary>
    /// The buff index (a key of rune_entries_descriptions) each entry raises, and what it adds per
    /// level: half the square root of score / 1000, so 0.5 at 1000 and 1 at 4000.
    /// </summary>
    public int[] entries = new int[0];
    public float[] sizes = new float[0];

    public runeData(float score)
    {
        this.score = score;
        tier = Math.Clamp(1 + (int)Math.Log(score / 1000, 2), 1, 5);
        runeSpoilID = "rune" + tier;
        List<int> keys = new List<int>();
        foreach (string k in runicsAtlas.runeEntriesTextAtlas.Keys)
        {
            keys.Add(int.Parse(k));
        }
        keys.Sort();
        entries = utils.GetRandomElements(keys, tier).ToArray();
        sizes = new float[entries.Length];
        for (int i = 0; i < sizes.Length; i++)
        {
            sizes[i] = (float)Math.Round(50 * Math.Sqrt(score / 1000)) / 100;
        }
        calcLevel();
    }

    public void calcLevel()
    {
        level = playerManager.runeLevelBase + upgrades;
    }

    /// <summary>
    /// What entry i adds to its buff at the rune's level.
    /// </summary>
    public float entryValue(int i)
    {
        return sizes[i] * level;
    }

    /// <summary>
    /// Rune energy needed for the next upgrade: 10 per tier, times the upgrade's number.
    /// </summary>
    public float calcUpgradeCost()
    {
        return 10 * tier * (upgrades + 1);
    }

    /// <summary>
    /// Rune energy gained by shattering the rune: half the next upgrade's cost, so upgrading and
    /// then shattering never pays.
    /// </summary>
    public float calcShatterGain()
    {
        return calcUpgradeCost() / 2;
    }

    /// <summary>
    /// One level more for its cost, refused when the player cannot afford it.
    /// </summary>
    public void upgrade()
    {
        playerManager player = GameObject.Find("implicitPlayer").GetComponent<playerManager>();
        float cost = calcUpgradeCost();
        if (!player.canAffordRuneEnergy(cost))
        {
            return;
        }
        player.setRuneEnergy(player.runeEnergy - cost);
        upgrades++;
        calcLevel();
        player.savePlayerData();
    }

    /// <summary>
    /// The rune is lost for rune energy; the rune page shows the owned runes left.
    /// </summary>
    public void shatter()
    {
        playerManager player = GameObject.Find("implicitPlayer").GetComponent<playerManager>();
        player.getRuneEnergy(calcShatterGain());
        player.loseRune(this);
        GameObject.Find("gameManager").GetComponent<uiManager>().enableRunePage(player);
    }

    public Sprite getRuneSprite()
    {
        return Resources.Load("runeImages/" + runeSpoilID, typeof(Sprite)) as Sprite;
    }

    public Color getRuneColor()
    {
        return runic.qualityColors[tier - 1];
    }

    /// <summary>
    /// The level, then one line per entry, e.g. "+5% attack" or "+5 cash per wave".
    /// </summary>
    public string parseRuneDescription()
    {
        string text = runicsAtlas.UITextAtlas[6] + " " + level;
        for (int i = 0; i < entries.Length; i++)
        {
            string entry = ((description)runicsAtlas.runeEntriesTextAtlas[entries[i].ToString()]).simple_description;
            text += "\n+" + utils.floatToStr(entryValue(i), true, false) + (entry.StartsWith("%") ? "" : " ") + entry;
        }
        return text;
    }
}
