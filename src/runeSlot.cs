using UnityEngine;

/// <summary>
/// One slot of the rune page.
/// </summary>
public class runeSlot : MonoBehaviour
{
    public rune placedRune;

    public void acceptRune(rune r)
    {

    }
}
