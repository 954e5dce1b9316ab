using UnityEngine;

/// <summary>
/// The Undead race: Undead runics' health is multiplied by xAmount, and each second in battle
/// those on the board heal yAmount of their health.
/// </summary>
public class Undead : abstractKind
{
    void Awake()
    {
        kindID = "Undead";
        xAmount = new float[] { 1f, 1.15f, 1.3f, 1.5f };
        yAmount = new float[] { 0f, 0.01f, 0.02f, 0.03f };
    }

    public override float getStatsMult(int statIndex)
    {
        if (statIndex == 2)
        {
            return xAmount[kindLevel];
        }
        return 1;
    }

    public override void endOfSecond()
    {
        if (yAmount[kindLevel] <= 0)
        {
            return;
        }
        playerManager player = GameObject.Find("implicitPlayer").GetComponent<playerManager>();
        foreach (runic r in player.ownedRunics)
        {
            if (r.placedgrid == null || !r.placedgrid.isValidGrid)
            {
                continue;
            }
            foreach (abstractKind k in r.getRunicRace())
            {
                if (k.kindID == kindID)
                {
                    r.heal(r.health * yAmount[kindLevel]);
                }
            }
        }
    }
}
