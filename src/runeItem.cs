/// <summary>
/// A rune in a rune panel; dragging it out hands runeData to the rune prefab (DragCardCommand).
/// </summary>
public class runeItem : backpackItem
{
    public runeData runeData;
}
