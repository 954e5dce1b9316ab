using UnityEngine;

/// <summary>
/// The "Flashing Orb" ability: an orb flashes over a random enemy and strikes every enemy within
/// range of it for xAmount percent of their health.
/// </summary>
public class flashingOrbAbility : abstractAbility
{
    public float range = 5.25f;

    void Awake()
    {
        abilityID = "Flashing Orb";
        xAmount = new float[] { 10, 20, 30 };
        coolDown = 20;
    }

    protected override void activate()
    {
        gameManager gm = game();
        foreach (Enemy target in gm.pickRandomEnemies(1, Vector3.zero, 999, null))
        {
            Vector3 at = target.transform.position;
            GameObject orb = gameManager.authorizeInstantiate(Resources.Load<GameObject>("abilityPrefabs/flashingOrb"), at, Quaternion.identity, null);
            Destroy(orb, 1f);
            foreach (Enemy e in gm.pickRandomEnemies(gm.enemiesList.Count, at, range, null))
            {
                e.takeDamage(amount(), null, true);
            }
        }
    }
}
