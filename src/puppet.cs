using UnityEngine;

/// <summary>
/// A creature summoned for a runic (SummonSkeleton); stats are set on the prefab before each
/// Instantiate. It fights on the enemies' side of the board: it walks to the nearest enemy and
/// strikes it once a second for its Owner, until it is killed or the battle ends.
/// </summary>
public class puppet : creature
{
    public float attack = 1;
    public runic Owner;
    public SpriteRenderer puppetSprite;
    /// <summary>
    /// World units per second; it strikes within reach.
    /// </summary>
    public float speed = 3.5f;
    public float reach = 3.5f;
    private float attackCooldown = 0;

    /// <summary>
    /// It finds the managers and joins gameManager.puppetsList as soon as it is made.
    /// </summary>
    void Awake()
    {
        base.Start();
        currentHealth = health;
        gamemanager.puppetsList.Add(this);
    }

    void Start()
    {
        showHealth();
    }

    void Update()
    {
        if (!gameManager.inBattle || currentHealth <= 0 || pace() == 0)
        {
            return;
        }
        attackCooldown -= Time.deltaTime * pace();
        Enemy target = null;
        float best = float.MaxValue;
        foreach (Enemy e in gamemanager.enemiesList)
        {
            float d = utils.distanceFrom(transform.position, e.transform.position);
            if (e.currentHealth > 0 && d < best)
            {
                best = d;
                target = e;
            }
        }
        if (target == null)
        {
            return;
        }
        if (best > reach)
        {
            transform.position = Vector3.MoveTowards(transform.position, target.transform.position, speed * pace() * Time.deltaTime);
        }
        else if (attackCooldown <= 0)
        {
            attackCooldown = 1;
            target.takeDamage(calculateDamageDealt(attack), Owner);
        }
    }

    protected override void die(creature killer)
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// It leaves puppetsList as it goes, at the end of the frame, so a list being walked is not
    /// changed under the walk.
    /// </summary>
    void OnDestroy()
    {
        gamemanager.puppetsList.Remove(this);
    }

    /// <summary>
    /// Puppets are not dragged by the player.
    /// </summary>
    protected override void OnMouseDown()
    {

    }
}
