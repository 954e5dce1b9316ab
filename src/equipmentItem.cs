/// <summary>
/// A piece of equipment in the backpack: its name in its tier's colour, its description and its
/// picture. It is a card of cost 0 to DragCardCommand, which applies itemInfo to the equipment
/// dragged out.
/// </summary>
public class equipmentItem : cardManager
{
    public equipmentData itemInfo;

    public override void resetItemInfo()
    {
        description d = itemInfo.getDescription();
        cardName.text = d != null ? d.name : itemInfo.equipmentID;
        cardName.color = itemInfo.getColor();
        descriptionText.text = d != null ? d.simple_description : "";
        cardImage.sprite = itemInfo.getSprite();
    }
}
