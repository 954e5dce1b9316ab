/*
 * Defines tower projectiles: a shared base sets lifetime and speed, tracks pierced objects and
 * rolls criticals, and subclasses fly to a target (bullet), heal friendly creatures (healBullet),
 * travel at a fixed angle or orbit (targetlessBullet), or sit briefly as area hitboxes
 * (damageHitBox, healingHitBox). Each frame the base Update adds the result of the virtual move()
 * to distTraveled, which a hit turns into bonus damage when modifier.dpm is not 1. On impact a
 * bullet may spawn an explosion hitbox, bounce, raise the enemy's reward, roll a critical, deal
 * damage, then apply the modifier's powers. Explosions are made by setting fields on a prefab's
 * component and then instantiating it, so the spawned copy starts with those values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


// this is to define the behaviour of a shooted bullet
public class abstractBullet : MonoBehaviour
{

    /// <summary>
    /// Set in Start from the bullet effect's speed, or defaultSpeed when there is none, so a value
    /// assigned before Start is overwritten.
    /// </summary>
    public float speed;
    public float damage = 1;
    public float defaultSpeed = 15;
    protected GameObject gm;
    protected gameManager gamemanager;
    [SerializeField] public attackmodifier modifier = null;
    public bulletEffect bulleteffect = null;

    /// <summary>
    /// Objects already touched; the base trigger and the bullet and targetlessBullet triggers skip
    /// any collider already in the set, so each object is hit at most once per bullet.
    /// </summary>
    [SerializeField] public HashSet<GameObject> piereced = new HashSet<GameObject>();
    public bool canPierce = false;
    public bool isCritical = false;
    /// <summary>
    /// Sum of move() results since spawn or since the last distance bonus; reset to zero once that
    /// bonus has been applied.
    /// </summary>
    public float distTraveled = 0;
    // Start is called before the first frame update


    protected void Start()
    {
        // Looked up by object name when each bullet starts; the gameManager component supplies the
        // enemy list that bounce targeting scans.
        gm = GameObject.Find("gameManager");
        gamemanager = gm.GetComponent<gameManager>();

        if (bulleteffect != null)
        {
            speed = bulleteffect.bulletSpeed;
            GetComponent<MeshRenderer>().material.SetColor("_Color", bulleteffect.trailColor);
        }
        else
        {
            speed = defaultSpeed;
        }

        // Lifetime starts at 10 seconds and gains 10 each for orbiting and for distance-scaled
        // damage, e.g. a bullet with rotateFrom set and dpm 2 lives 30 seconds.
        float lifetime = 10f;

        if (modifier != null && modifier.rotateFrom != null)
        {
            lifetime += 10f;
        }

        if (modifier != null && modifier.dpm != 1)
        {
            lifetime += 10f;
        }

        Destroy(gameObject, lifetime);
    }
    // Update is called once per frame
    protected void Update()
    {
        distTraveled += move();

        // Leaving battle removes every bullet on its next frame.
        if (!gameManager.inBattle)
            Destroy(gameObject);


    }

    /// <summary>
    /// Base movement does nothing and returns zero, so subclasses can add it to their own distance
    /// without changing it.
    /// </summary>
    public virtual float move() { return 0f; }

    public void setAttackModifier(attackmodifier modifier) { this.modifier = modifier; }

    public void setBulletEffect(bulletEffect bulleteffect) { this.bulleteffect = bulleteffect; }

    protected virtual void OnTriggerEnter(Collider other)
    {
        // Returns early so a collider that stays or re-enters is counted once.
        if (piereced.Contains(other.gameObject))
            return;

        piereced.Add(other.gameObject);
    }

    /// <summary>
    /// Knockback comes from specialAttackGrantee index 5 and is only given to enemies, with the
    /// second argument true when it is 10 or more; each power listed on the modifier is then
    /// applied as a makecopy() of it.
    /// </summary>
    protected virtual void applyModifier(creature e)
    {
        float knockBack = modifier.specialAttackGrantee[5];
        if (e is Enemy && knockBack > 0)
            ((Enemy)e).applyKnockBack(knockBack, knockBack >= 10);

        if (modifier != null)
            foreach (power applied in modifier.powerApplied)
            {
                power createdPower = applied.makecopy();
                e.applyPower(createdPower);

            }

    }

    /// <summary>
    /// Rolls a critical at most once per bullet: index 0 of specialAttackChance is a percent
    /// chance, and a success scales damage by the larger of factor and grantee as a percent, e.g.
    /// chance 25, factor 150, grantee 0 gives 1.5x on a roll under 25. With no chance set, a
    /// grantee above 100 makes the critical certain, e.g. 200 doubles damage; if a chance is set
    /// and the roll fails, the certain branch is not tried.
    /// </summary>
    protected virtual void applyNonPowerModifier()
    {
        if (modifier.specialAttackChance[0] > 0 && !isCritical)
        {
            if (UnityEngine.Random.Range(0f, 100f) < modifier.specialAttackChance[0])
            {
                damage *= Mathf.Max(modifier.specialAttackFactor[0], modifier.specialAttackGrantee[0]) / 100f;
                isCritical = true;
            }
        }
        else if (modifier.specialAttackGrantee[0] > 100 && !isCritical)
        {
            damage *= modifier.specialAttackGrantee[0] / 100f;
            isCritical = true;
        }
    }
}


/// <summary>
/// Visual and motion settings for a bullet; the constructors chain, so the one-argument form gives
/// a speed of 10 and the others override it.
/// </summary>
[System.Serializable]
public class bulletEffect
{
    public Color trailColor;
    public float bulletSpeed;


    public bulletMoveType movetype;
    public Sprite effectImage;

    public bulletEffect(Color trailColor)
    {
        this.trailColor = trailColor;
        this.bulletSpeed = 10;
    }

    public bulletEffect(Color trailColor, float bulletSpeed) : this(trailColor)
    {
        this.bulletSpeed = bulletSpeed;
    }

    public bulletEffect(Color trailColor, float bulletSpeed, Sprite effectSprite, bulletMoveType movetype) : this(trailColor, bulletSpeed)
    {
        this.effectImage = effectSprite;
        this.movetype = movetype;
    }
}


// target related bullet, moving from tower to ultimate target
public class bullet : abstractBullet
{
    /// <summary>
    /// Current destination; findBounceTarget replaces it, and when it becomes null the bullet flies
    /// on to backupDestination.
    /// </summary>
    public GameObject target;
    public Vector3 dir;
    public runic source;
    /// <summary>
    /// Last known target position, refreshed every frame while a target exists.
    /// </summary>
    public Vector3 backupDestination;
    public GameObject bounceRange;
    public TrailRenderer trail;
    /// <summary>
    /// Last enemy struck; selectTarget excludes it so a bounce picks someone else.
    /// </summary>
    Enemy onHit;
    public bool targetVaried = false;
    [SerializeField] public GameObject explodeHitbox;
    /// <summary>
    /// When true, enemy contacts other than the current target are ignored; a projectile movetype
    /// turns it on.
    /// </summary>
    public bool ignoreOthers = false;
    public bool isHealingBullet = false;
    public GameObject bulletEffectImage;




    /// <summary>
    /// base.Start must run first: it sets speed and finds the gameManager that bounce targeting
    /// later reads.
    /// </summary>
    void Start()
    {
        base.Start();
        // Starts at y=101, past the y>100 cutoff in move(), so a bullet that never had a target is
        // destroyed once it climbs that far.
        backupDestination = new Vector3(0, 101, 0);
        if (this.bulleteffect != null)
        {
            trail.gameObject.SetActive(true);
            this.trail.startColor = this.bulleteffect.trailColor;

        }
        else
        {
            trail.gameObject.SetActive(false);
        }

        bounceRange.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        base.Update();
    }

    /// <summary>
    /// Chooses the motion from the bullet effect: straight or orbiting flight for moveTowards or no
    /// effect, a jump onto the target for instantArrive, and a one-frame lift for projectile, then
    /// checks for leaving the play area and for arriving on the target.
    /// </summary>
    public override float move()
    {
        float distMoved = 0;
        //runic Move() toward certain direction
        if (bulleteffect == null || bulleteffect.movetype == bulletMoveType.moveTowards)
        {

            // if bullet was rotateFrom then don't move linearly towards destination, instead apply rotational motion
            if (modifier.rotateFrom != null)
            {
                // centripetal vector
                Vector3 v_centri = this.transform.position - modifier.rotateFrom.transform.position;
                // Radius is measured in the XY plane only.
                v_centri.z = 0;

                // avoid crash
                if (v_centri.magnitude < 0.01f)
                    v_centri = new Vector3(0.01f, 0, 0);

                // Tangential speed is speed times this factor, e.g. speed 15 orbits at 60 units
                // per second.
                float k = 4;

                // when aiming at something not within desired range, move towards an "intended" circular path
                float intendedRadius = source.actualRange * 0.5f;
                float actualRadius = v_centri.magnitude;
                float d = intendedRadius - actualRadius;
                // d is positive inside the intended radius and pushes outward, negative outside
                // and pulls inward; e.g. range 6 gives radius 3, so at radius 1 with speed 10 the
                // radial speed is 2*10*0.6 = 12.
                Vector3 v_towardsPath = v_centri.normalized * (d * this.speed * 0.6f);

                // when actual radius is intended, move around, and radius increases as the v_towardsPath converges to zero
                Vector3 v_tangent = Vector3.Cross(v_centri.normalized, Vector3.forward).normalized * this.speed * k + v_towardsPath;
                // The tangent is the cross product of the outward unit vector with forward,
                // perpendicular within XY, so the bullet circles rotateFrom while the radial term
                // corrects its radius.
                this.transform.position += v_tangent * Time.deltaTime;

                // Orbit distance uses the full velocity magnitude, so circling also builds the dpm
                // bonus.
                distMoved += v_tangent.magnitude * Time.deltaTime;

            }
            else
            {
                if (target != null)
                {
                    // MoveTowards never overshoots, so the bullet can land exactly on the target
                    // position, which the arrival check below compares against.
                    dir = Vector3.MoveTowards(this.transform.position, target.transform.position, this.speed * Time.deltaTime);
                    backupDestination = target.transform.position;
                }
                else
                {
                    dir = Vector3.MoveTowards(this.transform.position, backupDestination, this.speed * Time.deltaTime);
                }

                // Depth is pinned to -0.3 every frame regardless of the destination's depth.
                dir.z = -0.3f;

                this.transform.position = dir;

                // Adds speed*deltaTime each frame, e.g. speed 15 at 0.02 s adds 0.3 units.
                distMoved += this.speed * Time.deltaTime;
            }



        }




        //move instantly towards destination
        if (bulleteffect != null && bulleteffect.movetype == bulletMoveType.instantArrive && target != null)
            this.transform.position = target.transform.position;

        // change a projectile into moveTowards's type at the second frame after shooting from tower
        if (bulleteffect != null && bulleteffect.movetype == bulletMoveType.projectile)
        {
            // Lifted to y=17 for one frame and switched to moveTowards with ignoreOthers on, so it
            // then flies from there onto its target and only the target's collider counts.
            this.transform.position = new Vector3(this.transform.position.x, 17, this.transform.position.z);
            bulleteffect.movetype = bulletMoveType.moveTowards;
            this.ignoreOthers = true;
        }


        // destroy bullet when it offscreen
        if (transform.position.x > 100 || transform.position.y > 100 || (target == null && this.transform.position == backupDestination))
        {
            // Also ends a bullet whose target vanished once it reaches the last known position.
            Destroy(this.gameObject);
        }


        // when hit target, call the hitenemy method
        if (target != null && this.transform.position == (target.transform.position))
        {
            // Exact arrival counts as a hit, which lets instantArrive bullets hit without a
            // collider contact.
            onHit = target.GetComponent<Enemy>();
            hitEnemy(onHit);
        }

        return distMoved + base.move();
    }

    /// <summary>
    /// The pierce check is done here before the base call because the base adds the collider and
    /// returns nothing, so this method could not tell afterwards whether the contact was new.
    /// </summary>
    protected override void OnTriggerEnter(Collider other)
    {
        if (piereced.Contains(other.gameObject))
            return;
        base.OnTriggerEnter(other);

        Enemy e = null;
        if (other.tag == "Enemy")
        {
            e = other.GetComponent<Enemy>();
            onHit = e;


            // when hitting other collider isn't target, don't hit. Need to set Collider boundary as large as a circle circumscribed about the image
            if (ignoreOthers && !other.gameObject.Equals(this.target))
            {
                return;
            }


        }
        // Colliders without the Enemy tag leave e null and do nothing beyond being marked as
        // pierced.
        if (e != null)
        {
            hitEnemy(e);
        }


    }

    // what happens after hit is implemented here
    public void hitEnemy(Enemy e)
    {
        // Damage grows linearly with distance per 3.5 units: dpm 1.2 after 7 units gives 1 + 0.2*2
        // = 1.4x. Resetting distTraveled makes a bounce count its distance afresh on top of the
        // already scaled damage.
        if (modifier.dpm != 1)
        {
            damage *= 1 + (modifier.dpm - 1) * (distTraveled / 3.5f);
            distTraveled = 0;
        }

        // The hit sprite is spawned on the enemy, tinted with the trail colour, and removed after
        // one second.
        if (bulleteffect != null && bulleteffect.effectImage != null)
        {
            GameObject effect = Instantiate(bulletEffectImage, e.gameObject.transform.position, Quaternion.identity);
            effect.GetComponentInChildren<SpriteRenderer>().sprite = bulleteffect.effectImage;
            effect.GetComponentInChildren<SpriteRenderer>().color = bulleteffect.trailColor;
            Destroy(effect, 1f);
        }


        // explode the damage that will occur on hit target in a radius
        if (modifier != null && modifier.specialAttackGrantee[4] > 0 || (modifier.explodeOnBurntTarget > 0 && e.hasPower("Burn")))
        {
            // Fields are set on the prefab's component before Instantiate so the spawned hitbox
            // carries this damage, source, effect and its own modifier copy; range is the larger
            // of the explode grantee at index 4 and explodeOnBurntTarget.
            explodeHitbox.GetComponent<damageHitBox>().originalTarget = e.gameObject;
            explodeHitbox.GetComponent<damageHitBox>().damage = this.damage;
            explodeHitbox.GetComponent<damageHitBox>().range = Mathf.Max(modifier.specialAttackGrantee[4], modifier.explodeOnBurntTarget);
            explodeHitbox.GetComponent<damageHitBox>().source = source;
            explodeHitbox.GetComponent<damageHitBox>().setAttackModifier(modifier.makecopy());
            explodeHitbox.GetComponent<damageHitBox>().bulleteffect = this.bulleteffect;
            Instantiate(explodeHitbox, transform.position, Quaternion.identity);
        }

        bool bouncy = false;
        // Burnt-target bounces are used before the general bounce count at index 2; each bounce
        // lowers the counter on this bullet's modifier even when findBounceTarget finds nobody, in
        // which case bouncy stays false and the bullet is destroyed.
        if (modifier.bounceOnBurntTarget > 0 && e.hasPower("Burn"))
        {
            modifier.bounceOnBurntTarget--;
            bouncy = findBounceTarget();

        }
        else if (modifier != null && modifier.specialAttackGrantee[2] > 0)
        {
            modifier.specialAttackGrantee[2]--;
            bouncy = findBounceTarget();
        }

        // assign additional reward
        if (modifier != null && modifier.rewardMult != 1)
        {
            // Multiplies onto the enemy's own multiplier, so several hits stack, e.g. 1.5 twice
            // gives 2.25.
            e.rewardMult *= this.modifier.rewardMult;
        }

        // Runs before damage so the critical multiplier is included; because damage stays
        // multiplied and isCritical stays set, a bounce keeps the boosted damage without a second
        // roll.
        applyNonPowerModifier();




        // The critical flag is passed along so the enemy receives it with the hit.
        e.takeDamage(this.damage, source, false, isCritical);

        applyModifier(e);

        // take directed damage
        if (modifier != null && modifier.percentageDamage > 0)
        {
            // A second damage call carries percentageDamage with the third argument true, after
            // powers have been applied.
            e.takeDamage(modifier.percentageDamage, source, true, false);
        }

        // destroy bullet at the end, unless it's bouncy or explosive
        if (!bouncy)
            Destroy(gameObject);

    }



    /// <summary>
    /// Returns false when no other enemy qualifies, which leads hitEnemy to destroy the bullet; the
    /// log only reports, since selectTarget already excludes onHit.
    /// </summary>
    public bool findBounceTarget()
    {
        Enemy e = selectTarget();
        if (e != null)
        {
            targetVaried = true;
            if (e.Equals(this.onHit))
                Debug.Log("error: trying to bounce on original target.");
            target = e.gameObject;
            return true;
        }
        return false;
    }

    public void setAttackModifier(attackmodifier modifier)
    {
        this.modifier = modifier;
    }

    public Enemy selectTarget()
    {
        // Scans the gameManager enemy list for the closest enemy under 100 units away that is not
        // the last one hit and at least 1 unit from the bullet; e.g. enemies at 0.5, 4 and 9 units
        // yield the one at 4. An empty list or no match returns null.
        ArrayList enemies = gamemanager.enemiesList;

        float minDist = 100;
        Enemy finalTarget = null;
        Vector3 curPosition = this.transform.position;
        for (int i = 0; i < enemies.Count; i++)
        {
            float dist = utils.distanceFrom(curPosition, ((Enemy)enemies[i]).transform.position);
            if (dist < minDist && !((Enemy)enemies[i]).Equals(this.onHit) && dist >= 1)
            {
                minDist = dist;
                finalTarget = ((Enemy)enemies[i]);
            }
        }

        if (finalTarget != null)
            return finalTarget;
        return null;
    }

    /// <summary>
    /// Non-debuff powers pass through mirror() and are skipped when it returns null, while debuffs
    /// are copied; healBullet uses the reverse split.
    /// </summary>
    protected override void applyModifier(creature r)
    {
        float knockBack = modifier.specialAttackGrantee[5];
        if (r is Enemy && knockBack > 0)
            ((Enemy)r).applyKnockBack(knockBack, knockBack >= 10);

        if (modifier != null)
            foreach (power applied in modifier.powerApplied)
            {
                if (!applied.isDebuff)
                {
                    power createdPower = applied.mirror();
                    if (createdPower == null)
                        continue;

                    r.applyPower(createdPower);
                }
                else
                {
                    power createdPower = applied.makecopy();
                    r.applyPower(createdPower);
                }

            }

    }





}

/// <summary>
/// Short-lived explosion area: its own Start and Update replace the bullet's, so it never moves,
/// damages each enemy entering it except the original target, and destroys itself after half a
/// second.
/// </summary>
public class damageHitBox : bullet
{
    public GameObject originalTarget;
    public float range;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(destruct());

        // Diameter times 3.3 sets the scale, e.g. range 2 gives 13.2 on x and y.
        gameObject.transform.localScale = new Vector3(range * 2 * 3.3f, range * 2 * 3.3f, 1);

        if (bulleteffect != null)
        {
            Color cl = bulleteffect.trailColor;
            // Keeps the effect's colour at alpha 45/255 so the area is drawn faint.
            cl.a = 45 / 255f;
            GetComponentInChildren<SpriteRenderer>().color = cl;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    // there are some slack when calculating boundary's influence to other colliders, because boundary  uses box collider.
    protected override void OnTriggerEnter(Collider other)
    {



        Enemy e = null;
        if (other.tag == "Enemy")
            e = other.GetComponent<Enemy>();

        // The original target is skipped because the bullet that spawned this hitbox already
        // damaged it.
        if (e != null && !other.gameObject.Equals(this.originalTarget))
        {
            applyNonPowerModifier();
            applyModifier(e);
            e.takeDamage(this.damage, source);
        }


    }

    IEnumerator destruct()
    {
        // Half a second bounds how long enemies can enter and take damage.
        yield return new WaitForSeconds(0.5f);
        Destroy(this.gameObject);
    }
}


// "bullet" that heals from the towers
public class healBullet : abstractBullet
{
    /// <summary>
    /// Heal projectiles fly straight to a friendly target, with no orbit, and heal by the damage
    /// value.
    /// </summary>
    public runic source;


    public GameObject target;
    public Vector3 dir;
    public Vector3 backupDestination;
    public TrailRenderer trail;
    public GameObject onHit;

    public bool targetVaried = false;
    [SerializeField] public GameObject healingHitBox;
    public bool ignoreOthers = false;

    // Start is called before the first frame update
    void Start()
    {
        base.Start();
        // Set after base.Start so only the chosen target's collider triggers a heal.
        this.ignoreOthers = true;
        backupDestination = new Vector3(0, 101, 0);
        if (this.bulleteffect != null)
        {
            speed = this.bulleteffect.bulletSpeed;
        }
        else
        {
            speed = this.defaultSpeed;
        }

        this.trail.startColor = Color.green;
    }

    // Update is called once per frame
    void Update()
    {
        base.Update();
    }

    /// <summary>
    /// Same straight flight and arrival check as bullet's non-orbit path, returning speed*deltaTime
    /// plus the base value.
    /// </summary>
    public override float move()
    {
        if (target != null)
        {
            dir = Vector3.MoveTowards(this.transform.position, target.transform.position, this.speed * Time.deltaTime);
            backupDestination = target.transform.position;
        }
        else
            dir = Vector3.MoveTowards(this.transform.position, backupDestination, this.speed * Time.deltaTime);

        dir.z = -0.3f;

        this.transform.position = dir;




        // destroy bullet when it offscreen
        if (transform.position.x > 100 || transform.position.y > 100 || (target == null && this.transform.position == backupDestination))
        {
            Destroy(this.gameObject);
        }


        // when hit target, call the hitenemy method
        if (target != null && this.transform.position == (target.transform.position))
        {
            // The target object is recorded so hit and any healing hitbox know who was healed
            // directly.
            onHit = target;
            hit(onHit.GetComponent<creature>());
        }

        return speed * Time.deltaTime + base.move();
    }

    /// <summary>
    /// Only FriendlyCreature colliders matter, and this trigger does not consult the pierce set.
    /// </summary>
    protected override void OnTriggerEnter(Collider other)
    {
        creature c = null;
        if (other.tag == "FriendlyCreature")
        {
            c = other.GetComponent<creature>();
            onHit = other.gameObject;


            // when hitting other collider isn't target, don't hit. Need to set Collider boundary as large as a circle circumscribed about the image
            if (ignoreOthers && !other.gameObject.Equals(this.target))
            {
                return;
            }


        }
        if (c != null)
        {

            hit(c);
        }

    }

    // what happens after hit is implemented here
    public void hit(creature c)
    {

        // explode the damage that will occur on hit target in a radius
        if ((modifier != null && modifier.specialAttackGrantee[4] > 0) || (modifier.explodeOnBurntTarget > 0 && c.hasPower("Burn")))
        {
            // The healing hitbox prefab is set up the same way as the damage explosion, with range
            // from index 4 or explodeOnBurntTarget, and the directly healed creature excluded.
            this.healingHitBox.GetComponent<healingHitBox>().originalTarget = onHit;
            this.healingHitBox.GetComponent<healingHitBox>().damage = this.damage;
            this.healingHitBox.GetComponent<healingHitBox>().range = Mathf.Max(modifier.specialAttackGrantee[4], modifier.explodeOnBurntTarget);
            this.healingHitBox.GetComponent<healingHitBox>().source = source;
            this.healingHitBox.GetComponent<healingHitBox>().setAttackModifier(modifier.makecopy());

            Instantiate(this.healingHitBox, transform.position, Quaternion.identity);

        }

        // No bounce is attempted here, so every hit ends with the bullet destroyed.
        bool bouncy = false;




        applyModifier(c);




        // Powers are applied first, then the damage value is used as the heal amount.
        c.heal(this.damage);


        // destroy bullet at the end, unless it's bouncy or explosive
        if (!bouncy)
            Destroy(this.gameObject);
    }

    // applied to friendly creatures
    protected override void applyModifier(creature r)
    {
        // Debuffs pass through mirror() and are skipped when it returns null, while other powers
        // are copied.
        if (modifier != null)
            foreach (power applied in modifier.powerApplied)
            {
                if (applied.isDebuff)
                {
                    power createdPower = applied.mirror();
                    if (createdPower == null)
                        continue;

                    r.applyPower(createdPower);
                }
                else
                {
                    power createdPower = applied.makecopy();
                    r.applyPower(createdPower);
                }

            }

    }
}


/// <summary>
/// Healing counterpart of damageHitBox: it stays still for half a second and heals each friendly
/// creature entering it except the original target, without tinting its sprite.
/// </summary>
public class healingHitBox : healBullet
{
    public GameObject originalTarget;
    public float range;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(destruct());

        // Same sizing rule as damageHitBox: range 1 gives a scale of 6.6.
        gameObject.transform.localScale = new Vector3(range * 2 * 3.3f, range * 2 * 3.3f, 1);
    }

    // Update is called once per frame
    void Update()
    {

    }

    // there are some slack when calculating boundary's influence to other colliders, because boundary  uses box collider.
    protected override void OnTriggerEnter(Collider other)
    {



        creature c = null;
        if (other.tag == "FriendlyCreature")
            c = other.GetComponent<creature>();

        // The directly healed creature is excluded so it is not healed twice.
        if (c != null && !other.gameObject.Equals(this.originalTarget))
        {
            applyModifier(c);
            c.heal(this.damage);
        }


    }

    IEnumerator destruct()
    {
        yield return new WaitForSeconds(0.5f);
        Destroy(this.gameObject);
    }
}


/// <summary>
/// Flies at a fixed angle or orbits rotateFrom, hitting each enemy once, and is destroyed on its
/// first enemy hit unless canPierce is set.
/// </summary>
public class targetlessBullet : abstractBullet
{
    public runic source;
    public float angle;
    [SerializeField] public GameObject explodeHitbox;


    // Start is called before the first frame update
    void Start()
    {
        base.Start();
    }



    void Update()
    {
        base.Update();
    }

    /// <summary>
    /// Every collider is recorded before the tag check, so non-enemy colliders are also ignored on
    /// later contacts.
    /// </summary>
    protected override void OnTriggerEnter(Collider other)
    {
        // if the creature is already hitted, return.
        if (piereced.Contains(other.gameObject))
            return;

        piereced.Add(other.gameObject);

        Enemy e = null;
        if (other.tag == "Enemy")
            e = other.gameObject.GetComponent<Enemy>();

        if (e != null)
        {

            // Same distance bonus as bullet.hitEnemy; with canPierce each further enemy scales the
            // already increased damage again from a fresh distance.
            if (modifier.dpm != 1)
            {
                damage *= 1 + (modifier.dpm - 1) * (distTraveled / 3.5f);
                distTraveled = 0;
            }
                

            // explode the damage that will occur on hit target in a radius
            if ((modifier != null && modifier.specialAttackGrantee[4] > 0) || (modifier.explodeOnBurntTarget > 0 && e.hasPower("Burn")))
            {
                explodeHitbox.GetComponent<damageHitBox>().originalTarget = e.gameObject;
                explodeHitbox.GetComponent<damageHitBox>().damage = this.damage;
                explodeHitbox.GetComponent<damageHitBox>().range = Mathf.Max(modifier.specialAttackGrantee[4], modifier.explodeOnBurntTarget);
                explodeHitbox.GetComponent<damageHitBox>().source = source;
                explodeHitbox.GetComponent<damageHitBox>().modifier = modifier.makecopy();
                explodeHitbox.GetComponent<damageHitBox>().bulleteffect = this.bulleteffect;
                Instantiate(explodeHitbox, transform.position, Quaternion.identity);
            }

           

            if (modifier != null && modifier.rewardMult != 1)
            {
                e.rewardMult *= this.modifier.rewardMult;
            }

            applyNonPowerModifier();

            applyModifier(e);


            // Unlike bullet, the critical flag is not passed with this damage call.
            e.takeDamage(this.damage, source);

            if(!canPierce)
                Destroy(this.gameObject);
        }


    }

    public override float move()
    {
        float distMoved = 0;

        //rotate towards certain direction
        if (modifier.rotateFrom != null)
        {
            // centripetal vector
            Vector3 v_centri = this.transform.position - modifier.rotateFrom.transform.position;
            v_centri.z = 0;

            // avoid crash
            if (v_centri.magnitude < 0.01f)
                v_centri = new Vector3(0.01f, 0, 0);

            // when aiming at something not within desired range, move towards an "intended" circular path
            float intendedRadius = source.actualRange * 0.5f;
            float actualRadius = v_centri.magnitude;
            float d = intendedRadius - actualRadius;
            // Same radial correction as bullet, e.g. range 6, radius 1, speed 10 gives an outward
            // push of 12.
            Vector3 v_towardsPath = v_centri.normalized * (d * this.speed * 0.6f);

            // when actual radius is intended, move around, and radius increases as the v_towardsPath converges to zero
            // The orbit speed grows with the radius, so wider orbits move faster along their path.
            Vector3 v_tangent = Vector3.Cross(v_centri.normalized, Vector3.forward).normalized * (speed * intendedRadius) * 0.8f + v_towardsPath;
            // Orbit speed is speed*intendedRadius*0.8, e.g. speed 10 and radius 3 give 24 units
            // per second plus the radial term.
            this.transform.position += v_tangent * Time.deltaTime;

            distMoved += v_tangent.magnitude * Time.deltaTime;
        }
        else
        {
            // Angle is in radians, e.g. π/2 moves along +y; Translate uses the bullet's own axes
            // by default, so this matches world axes while the bullet is unrotated.
            this.transform.Translate(speed * Time.deltaTime * Mathf.Cos(angle), speed * Time.deltaTime * Mathf.Sin(angle), 0);
            distMoved += speed * Time.deltaTime;
        }




        // destroy bullet when it offscreen
        if (transform.position.x > 100 || transform.position.y > 100)
        {
            Destroy(this.gameObject);
        }

        return distMoved + base.move();
    }



}
