using UnityEngine;

/// <summary>
/// The "Spacial Curse" ability: curses the part of the field around a random enemy; every enemy
/// within range of it gets xAmount Vulnerable.
/// </summary>
public class SpacialCurse : abstractAbility
{
    public float range = 5.25f;

    void Awake()
    {
        abilityID = "Spacial Curse";
        xAmount = new float[] { 3, 5, 8 };
        coolDown = 30;
    }

    protected override void activate()
    {
        gameManager gm = game();
        foreach (Enemy target in gm.pickRandomEnemies(1, Vector3.zero, 999, null))
        {
            foreach (Enemy e in gm.pickRandomEnemies(gm.enemiesList.Count, target.transform.position, range, null))
            {
                power curse = ScriptableObject.CreateInstance<vulnerable>();
                curse.stacks = (int)amount();
                e.applyPower(curse);
            }
        }
    }
}
