/// <summary>
/// A rune placed on the rune page, dragged like any placeable object; runedata is the owned rune
/// it shows.
/// </summary>
public class rune : placeableObject
{
    public runeData runedata;

    public float calcUpgradeCost()
    {
        return 0;
    }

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

    /// <summary>
    /// Takes the rune off the page, back to the owned runes.
    /// </summary>
    public void putBack()
    {

    }
}
