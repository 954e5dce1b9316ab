/*
 * Plain serializable data holders: the player's saved progress (currencies, per-index arrays,
 * owned runes, level and XP), UI and narrative string arrays, in-combat cash and wave, and
 * localized description records grouped by category. JsonUtility fills textSet and uiStrings by
 * matching their field names to the JSON keys, so renaming a field breaks loading of that
 * category.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Xml.Serialization;


[Serializable]
public class playerData{
    public float souls;
    public float[] mines;
    public int[] techtree;
    public int miningAbility;
    public List<runeData> ownedRunes;
    public float runeEnergy;

    public float timeFlask;

    public float enemyShards;

    public long lastTimeFlaskCollection;

    public int[] maxWaves;
    public int[] stars;

    public int[] crystals;

    public int level;

    public float currentXP;

    public int[] cardBonuses;
}

public class uiStrings{
    public string[] uiString;
    public string[] narrativeString;
}



[Serializable]
public class combatData{
    public float cash;
    public float waveNumber;
}

[Serializable]
public class description{
    /// <summary>
    /// key is the lookup key under which runicsAtlas stores each record, so it must be unique
    /// within its category array.
    /// </summary>
    public string key;
    public string name;
    public string simple_description;
    public string full_description;

    public string favour_description;
}
[Serializable]
public class textSet{
    /// <summary>
    /// Each array here is copied by runicsAtlas.loadGameText into its own Hashtable keyed by
    /// description.key.
    /// </summary>
    public description[] runic_descriptions;
    public description[] skills_descriptions;

    public description[] kinds_descriptions;

    public description[] node_descriptions;

    public description[] equipment_descriptions;

    public description[] ability_descriptions;

    public description[] enemy_descriptions;

    public description[] item_descriptions;

    public description[] rune_entries_descriptions;

    public description[] cards_descriptions;
}
