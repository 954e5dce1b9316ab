/// <summary>
/// A piece of equipment in the backpack; dragging it out applies itemInfo to the equipment
/// prefab (DragCardCommand).
/// </summary>
public class equipmentItem : backpackItem
{
    public equipmentData itemInfo;
}
