/// <summary>
/// The in-battle backpack: runics and equipment the player picked up (playerManager.knapsackpanel).
/// </summary>
public class KnapsackPanel : itemPanel
{
    public void getItem(runicData rd)
    {

    }

    public void getItem(equipmentData equipment)
    {

    }
}
