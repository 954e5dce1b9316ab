using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What the equipped runes add up to, one entry per rune effect. The entries read are: 0 attack %,
/// 1 attack speed %, 2 critical chance, 3 critical factor, 4 range %, 6 health %, 7 armor %, 8
/// damage reduction % (capped at 80), 11 cash reward %, 12 other reward %, 13 cash per wave, 14
/// souls per wave, 15 runic XP %, 16 mining efficiency %.
/// </summary>
public class runeBuff
{
    public float[] buffs = new float[17];
}

/// <summary>
/// The player's rune page: its slots (rune data's equipped is the slot number, counted from 1) and
/// the sum of what the equipped runes give.
/// </summary>
public class runePage : MonoBehaviour
{
    public runeBuff allRuneBuff = new runeBuff();
    public List<runeSlot> allRuneSlots = new List<runeSlot>();

    /// <summary>
    /// Opens the first unlocked slots and locks the rest (shown grey).
    /// </summary>
    public void resetUnlockedSlots(int unlocked)
    {
        for (int i = 0; i < allRuneSlots.Count; i++)
        {
            allRuneSlots[i].locked = i >= unlocked;
            allRuneSlots[i].GetComponent<SpriteRenderer>().color = allRuneSlots[i].locked ? Color.grey : Color.white;
        }
    }

    /// <summary>
    /// Recomputes allRuneBuff from the runes on the slots, at their current level.
    /// </summary>
    public void updateBuff()
    {
        allRuneBuff.buffs = new float[17];
        foreach (runeSlot s in allRuneSlots)
        {
            if (s.placedRune == null)
            {
                continue;
            }
            runeData r = s.placedRune.runedata;
            r.calcLevel();
            for (int i = 0; i < r.entries.Length; i++)
            {
                allRuneBuff.buffs[r.entries[i]] += r.entryValue(i);
            }
        }
    }
}
