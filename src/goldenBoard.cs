using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The "Golden Board" ability: for yAmount[0] seconds the board's background turns gold and the
/// player's tiles multiply the attack and attack speed of the runics on them by 1 + xAmount;
/// coroutineHandler.goldenBoardActivation turns it black again.
/// </summary>
public class goldenBoard : abstractAbility
{
    public bool activated = false;
    public GameObject backGround;
    /// <summary>
    /// yAmount[0] is the seconds coroutineHandler.goldenBoardActivation waits.
    /// </summary>
    public float[] yAmount = { 8 };

    void Awake()
    {
        abilityID = "Golden Board";
        xAmount = new float[] { 0.2f, 0.35f, 0.5f };
        coolDown = 45;
    }

    public override void reset()
    {
        base.reset();
        activated = false;
    }

    /// <summary>
    /// Not again while the board still shines.
    /// </summary>
    public override bool canCast()
    {
        return base.canCast() && !activated;
    }

    protected override void activate()
    {
        activated = true;
        backGround = GameObject.Find("boardBackground");
        backGround.GetComponent<Renderer>().material.color = Color.yellow;
        coroutineHandler handler = GameObject.Find("coroutineHandler").GetComponent<coroutineHandler>();
        handler.StartCoroutine(shine(handler, new List<baseGrid>(game().friendlyGrids), new float[] { amount(), 0, 0, 0, amount() }));
    }

    /// <summary>
    /// The tiles raised by a cast are lowered by the same bonus when it ends.
    /// </summary>
    IEnumerator shine(coroutineHandler handler, List<baseGrid> tiles, float[] bonus)
    {
        editTiles(tiles, bonus, 1);
        yield return handler.goldenBoardActivation(this);
        editTiles(tiles, bonus, -1);
    }

    static void editTiles(List<baseGrid> tiles, float[] bonus, int magnitude)
    {
        foreach (baseGrid tile in tiles)
        {
            tile.editStatsBonus(bonus, magnitude);
        }
        player().updateRunicStats();
    }
}
