using UnityEngine;

/// <summary>
/// One slot of the rune page: number is its place, counted from 1 (runeData.equipped); a locked
/// slot (beyond the unlocked count, runePage.resetUnlockedSlots) takes no rune.
/// </summary>
public class runeSlot : MonoBehaviour
{
    public rune placedRune;
    public int number;
    public bool locked;

    /// <summary>
    /// Equips the rune here; a rune already here goes back to the owned runes.
    /// </summary>
    public void acceptRune(rune r)
    {
        if (locked)
        {
            return;
        }
        if (placedRune != null && placedRune != r)
        {
            placedRune.putBack();
        }
        placedRune = r;
        r.runedata.equipped = number;
        r.transform.parent = transform;
        r.transform.position = transform.position + new Vector3(0, 0, -0.2f);
        r.setImage();
    }
}
