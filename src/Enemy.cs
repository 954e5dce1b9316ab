using UnityEngine;

/// <summary>
/// An enemy walking in along a row; shots hit it by its "Enemy" collider tag. Its stats on the
/// prefab are those of its kind at wave 1 and difficulty 1; waveManager scales them when it comes.
/// It attacks the front line while the front stands, else the runic or skeleton in its way, its
/// powers slowing, stopping or weakening it; one that walks past the player's side ends the battle.
/// </summary>
public class Enemy : creature
{
    public bool isBoss = false;
    /// <summary>
    /// Multiplies the reward for taking it down; shots multiply it by attackmodifier.rewardMult.
    /// </summary>
    public float rewardMult = 1f;
    public float attack = 5;
    public float armor = 0;
    /// <summary>
    /// World units per second (tiles are 3.5 wide).
    /// </summary>
    public float speed = 3.5f;
    /// <summary>
    /// Attacks per second.
    /// </summary>
    public float attackSpeed = 1;
    /// <summary>
    /// Cash and souls for taking it down, before gameManager.getRewardMultiplier.
    /// </summary>
    public float cashReward = 1;
    public float soulReward = 1;
    /// <summary>
    /// The row it walks along and the wave it came with.
    /// </summary>
    public int row;
    public int wave;

    /// <summary>
    /// x of the left edge of the player's side (column 0 is at -15.75); an enemy past it gets
    /// through.
    /// </summary>
    const float boardLeft = -17.5f;
    const float tile = 3.5f;
    private float attackCooldown = 0;

    /// <summary>
    /// It finds the managers as soon as it is made, since it can be hit before its first frame.
    /// </summary>
    void Awake()
    {
        base.Start();
    }

    void Start()
    {
        showHealth();
    }

    void Update()
    {
        // A stunned enemy (pace 0) neither moves nor attacks.
        if (!gameManager.inBattle || currentHealth <= 0 || pace() == 0)
        {
            return;
        }
        attackCooldown -= Time.deltaTime * pace();
        battleFront front = gamemanager.theRedLine;
        // It stops half a tile before the front, or a tile before the runic or puppet in its way.
        bool atFront = front.getEffectivity() && transform.position.x <= front.transform.position.x + tile / 2;
        creature blocker = atFront ? null : creatureInTheWay();
        if (atFront || blocker != null)
        {
            if (attackCooldown <= 0)
            {
                attackCooldown = 1 / attackSpeed;
                float hit = calculateDamageDealt(attack);
                if (atFront)
                {
                    front.getAttacked(hit, row);
                }
                else if (blocker is runic)
                {
                    blocker.loseHealth(playermanager.calculateDamageRunicsTaken(afterArmor(hit, ((runic)blocker).armor)), this);
                }
                else
                {
                    blocker.loseHealth(hit, this);
                }
            }
            return;
        }
        transform.position += new Vector3(-speed * pace() * Time.deltaTime, 0, 0);
        if (transform.position.x < boardLeft)
        {
            gamemanager.onGameEnd();
        }
    }

    /// <summary>
    /// A standing runic on the board in its row, or a puppet across it, within a tile ahead of it;
    /// an intangible one is passed by.
    /// </summary>
    creature creatureInTheWay()
    {
        foreach (runic r in playermanager.ownedRunics)
        {
            if (r.getValidity() && r.placedgrid.y == row && inTheWay(r))
            {
                return r;
            }
        }
        foreach (puppet p in gamemanager.puppetsList)
        {
            if (p.currentHealth > 0 && Mathf.Abs(p.transform.position.y - transform.position.y) < tile / 2 && inTheWay(p))
            {
                return p;
            }
        }
        return null;
    }

    bool inTheWay(creature c)
    {
        float ahead = transform.position.x - c.transform.position.x;
        return ahead > 0 && ahead <= tile && !c.hasPower("intangible");
    }

    /// <summary>
    /// Armor 10 halves the damage, 30 quarters it.
    /// </summary>
    public static float afterArmor(float damage, float armor)
    {
        return damage * 10 / (10 + Mathf.Max(armor, 0));
    }

    /// <summary>
    /// Pushed back to the right by a tenth of a tile per point, no farther than where enemies come
    /// in; bosses only by a strong knock-back (strength 10 or more).
    /// </summary>
    public void applyKnockBack(float strength, bool strong)
    {
        if (isBoss && !strong)
        {
            return;
        }
        Vector3 p = transform.position;
        transform.position = new Vector3(Mathf.Min(p.x + strength * tile / 10, waveManager.spawnX), p.y, p.z);
    }

    /// <summary>
    /// isPercentage marks amount as a percentage of its health (attackmodifier.percentageDamage),
    /// which armor does not reduce; otherwise armor does. The source's skills and powers change
    /// the hit first (calculateDamageDealt).
    /// </summary>
    public void takeDamage(float amount, runic source, bool isPercentage = false, bool isCritical = false)
    {
        if (currentHealth <= 0)
        {
            return;
        }
        if (source != null)
        {
            amount = source.calculateDamageDealt(amount);
        }
        loseHealth(isPercentage ? health * amount / 100 : afterArmor(amount, armor), source);
    }

    /// <summary>
    /// The health it loses counts for the player's damage per second.
    /// </summary>
    public override float loseHealth(float amount, creature source = null)
    {
        float lost = base.loseHealth(amount, source);
        playermanager.OnDamageDealt(lost);
        return lost;
    }

    /// <summary>
    /// Cash and souls through the reward multipliers, maybe a spoil, then score, XP and the boss
    /// rewards through gameManager.onTakeDown; the runic that took it down hears of it.
    /// </summary>
    protected override void die(creature killer)
    {
        gamemanager.giveCash(gamemanager.getRewardMultiplier(cashReward * rewardMult, true));
        gamemanager.giveSoul(gamemanager.getRewardMultiplier(soulReward * rewardMult));
        if (gamemanager.decideIfHasSpoil())
        {
            gamemanager.gainSpoil(1);
        }
        gamemanager.onTakeDown(isBoss, wave);
        if (killer is runic)
        {
            ((runic)killer).onTakeDown();
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// It leaves the enemies list as it goes, at the end of the frame, so a list being walked
    /// (the per-second effects) is not changed under the walk.
    /// </summary>
    void OnDestroy()
    {
        gamemanager.enemiesList.Remove(this);
    }

    /// <summary>
    /// Enemies are not dragged by the player.
    /// </summary>
    protected override void OnMouseDown()
    {

    }
}
