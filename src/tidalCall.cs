using UnityEngine;

/// <summary>
/// The "Tidal Call" ability: a tide over the whole field knocks every enemy back by xAmount and
/// puts yAmount Freeze on it.
/// </summary>
public class tidalCall : abstractAbility
{
    public float[] yAmount = { 2, 3, 4 };

    void Awake()
    {
        abilityID = "Tidal Call";
        xAmount = new float[] { 10, 15, 20 };
        coolDown = 30;
    }

    protected override void activate()
    {
        gameManager gm = game();
        foreach (Enemy e in gm.pickRandomEnemies(gm.enemiesList.Count, Vector3.zero, 999, null))
        {
            e.applyKnockBack(amount(), amount() >= 10);
            power slow = ScriptableObject.CreateInstance<freeze>();
            slow.stacks = (int)yAmount[skillLevel - 1];
            e.applyPower(slow);
        }
    }
}
