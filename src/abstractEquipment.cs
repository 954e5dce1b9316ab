/// <summary>
/// A piece of equipment on the board, dragged like any placeable object; a runic wears one as
/// equipped1 and its appliedSkill works for the wearer.
/// </summary>
public class abstractEquipment : placeableObject
{
    public skill appliedSkill;

    public void applyEquipmentData(equipmentData data)
    {

    }
}
