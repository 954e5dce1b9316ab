using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// A unit the player buys, places, merges and crafts with; it attacks through its skill and
/// equipment.
/// </summary>
public class runic : creature
{
    /// <summary>
    /// Indexed by tier - 1 (tiers 1 to 6) and by mine type 0 to 4.
    /// </summary>
    public static Color[] qualityColors = {
        new Color(1f, 1f, 1f),
        new Color(30 / 255f, 1f, 0f),
        new Color(0f, 112 / 255f, 221 / 255f),
        new Color(163 / 255f, 53 / 255f, 238 / 255f),
        new Color(1f, 128 / 255f, 0f),
        new Color(230 / 255f, 0f, 0f)
    };
    /// <summary>
    /// The same colours as qualityColors, for TMP rich text (color="#RRGGBB").
    /// </summary>
    public static string[] qualityColorStrings = { "#FFFFFF", "#1EFF00", "#0070DD", "#A335EE", "#FF8000", "#E60000" };

    public string runicID = "";
    /// <summary>
    /// The atlas entry for runicID, looked up on first use.
    /// </summary>
    public runicData runicdata;
    public float attack = 1;
    public float armor = 0;
    /// <summary>
    /// In tiles.
    /// </summary>
    public float range = 1;
    /// <summary>
    /// range in world units: range tiles beyond the half tile the runic stands on.
    /// </summary>
    public float actualRange = 1;
    public float attackSpeed = 1;
    /// <summary>
    /// The mana its skill needs; -1 for a skill that does not use mana.
    /// </summary>
    public float maxMana = -1;
    /// <summary>
    /// The mana the runic has when a wave starts, from the mana bonuses (tech tree, kinds).
    /// </summary>
    public float startingMana = 0;
    /// <summary>
    /// Gained by its attacks (manaPerAttack) and regenMana; when it reaches maxMana the runic casts
    /// its skill instead of its next attack.
    /// </summary>
    public float mana = 0;
    public const float manaPerAttack = 10;
    public float xp = 0;
    /// <summary>
    /// The experience each skill level beyond its star's takes.
    /// </summary>
    public float xpStep = 60;
    public skill inherentSkill;
    public abstractEquipment equipped1;
    /// <summary>
    /// The shots and hit boxes its attacks make.
    /// </summary>
    public bullet bulletPrefab;
    public targetlessBullet targetlessBulletPrefab;
    public healBullet healBulletPrefab;
    public damageHitBox hitBoxPrefab;
    /// <summary>
    /// The floating text of generateAnimatedText.
    /// </summary>
    public TextMeshProUGUI animatedTextPrefab;

    /// <summary>
    /// When the element vitality last faded; the first runic's endOfSecond in a second fades it.
    /// </summary>
    static float vitalityFadedAt = -1;
    private runicsAtlas theAtlas;
    private bool gridEffectsApplied = false;
    private float attackCooldown = 0;

    /// <summary>
    /// Takes its data from the atlas by runicID: tier, name, image, and its skill at the level of
    /// its star and experience. A runic can be placed on a tile before it starts; the skill's grid
    /// effects are applied now in that case.
    /// </summary>
    void Start()
    {
        base.Start();
        runicData data = getData();
        if (data == null)
        {
            return;
        }
        if (theAtlas.runicTextAtlas.ContainsKey(runicID))
        {
            objectName = ((description)theAtlas.runicTextAtlas[runicID]).name;
        }
        else
        {
            objectName = runicID;
        }
        setImage();
        loadSkill();
        if (placedgrid != null && placedgrid.isValidGrid)
        {
            applyGridAffects(1);
        }
        resetBaseStats();
        currentHealth = health;
        mana = startingMana;
        showHealth();
    }

    /// <summary>
    /// Its health bar shows while it is on a board tile; standing there in battle it attacks at its
    /// attack speed while an enemy is in range, or casts its skill instead when its mana is full
    /// (and the skill is available and not enchanting already).
    /// </summary>
    void Update()
    {
        base.Update();
        if (healthBar != null)
        {
            healthBar.gameObject.SetActive(placedgrid != null && placedgrid.isValidGrid);
        }
        attackCooldown -= Time.deltaTime * pace();
        if (!getValidity() || attackCooldown > 0 || pace() == 0 || nearestEnemy(actualRange) == null)
        {
            return;
        }
        attackCooldown = 1 / attackSpeed;
        if (maxMana > 0 && mana >= maxMana && inherentSkill != null && !inherentSkill.isEnchanting && inherentSkill.getAvalibility())
        {
            mana = 0;
            foreach (skill s in skills())
            {
                if (!s.isEnchanting && s.getAvalibility())
                {
                    s.activate();
                }
            }
        }
        else
        {
            attackAction(attack, getAttackModifier(), null, true, false, false, inherentSkill != null ? inherentSkill.getBulletEffect() : null);
        }
        // A cast takes an attack's place and brings its mana too, which an enchant it began takes
        // (so SealedSun's enchant always holds Enchant).
        regenMana(manaPerAttack);
    }

    /// <summary>
    /// Its powers, its skills' per-second effects, and the element vitality fades (once a second
    /// for all runics).
    /// </summary>
    public override void endOfSecond()
    {
        base.endOfSecond();
        foreach (skill s in skills())
        {
            s.triggerEndOfSec();
        }
        if (Time.time - vitalityFadedAt >= 0.5f)
        {
            vitalityFadedAt = Time.time;
            playerManager player = findPlayer();
            player.setElementVitality(player.elementVitality * player.calculateElementVitalityDecayAmount());
        }
        if (placedgrid != null && placedgrid.isValidGrid)
        {
            gainXP();
        }
    }

    /// <summary>
    /// A second's experience on a board tile, at the player's rate for its kinds; passing a step
    /// raises its skill a level.
    /// </summary>
    void gainXP()
    {
        playerManager player = findPlayer();
        string[] kinds = getKinds();
        xp += player.calcRunicXPGained(player.runicUpgradeHaste * (1 + player.getHasteBonus(kinds)), kinds);
        if (inherentSkill != null && inherentSkill.level < skillLevel())
        {
            resetStarsByStar();
        }
    }

    /// <summary>
    /// What its star gives plus a level for each step of experience, four at most.
    /// </summary>
    int skillLevel()
    {
        return Mathf.Min(Mathf.Max(star, 1) + (int)(xp / xpStep), 4);
    }

    /// <summary>
    /// Its skills' end-of-wave effects, and it is back to full health.
    /// </summary>
    public void endOfWave()
    {
        foreach (skill s in skills())
        {
            s.triggerEndOfWave();
        }
        currentHealth = health;
        mana = startingMana;
        showHealth();
    }

    public void onEnemySpawn(Enemy e)
    {
        foreach (skill s in skills())
        {
            s.onEnemySpawn(e);
        }
    }

    /// <summary>
    /// Its own skill and its equipment's, where it has them.
    /// </summary>
    public List<skill> skills()
    {
        List<skill> list = new List<skill>();
        if (inherentSkill != null)
        {
            list.Add(inherentSkill);
        }
        if (equipped1 != null && equipped1.appliedSkill != null)
        {
            list.Add(equipped1.appliedSkill);
        }
        return list;
    }

    public void onTakeDown()
    {
        foreach (skill s in skills())
        {
            s.onTakeDown();
        }
    }

    /// <summary>
    /// A fresh modifier for one attack: the crit chance and factor (in percent, from a factor of
    /// 150) of its kinds, its skills' grantee slots, then their edits (powers they add...).
    /// </summary>
    public attackmodifier getAttackModifier()
    {
        attackmodifier m = new attackmodifier();
        playerManager player = findPlayer();
        if (getData() != null)
        {
            m.specialAttackChance = player.calcSpecialAttackChance(m.specialAttackChance, getKinds());
            m.specialAttackFactor[0] = 150;
            m.specialAttackFactor = player.calcSpecialAttackFactor(m.specialAttackFactor, getKinds());
        }
        foreach (skill s in skills())
        {
            float[] bonus = s.getAttackGranteeBonus();
            for (int i = 0; i < bonus.Length; i++)
            {
                m.specialAttackGrantee[i] += bonus[i];
            }
            m = s.editModifier(m);
        }
        return m;
    }

    /// <summary>
    /// One shot (each shot gets its own copy of modifier). target null lets the runic choose: the
    /// nearest enemy within range for an attack (isAttack), anywhere otherwise, as for the
    /// reactions to an enemy that comes in (which also pass ignoreOthers: the shot hits only its
    /// target). An attack also brings down from above as many extra strikes at its target as
    /// grantee slot 3 says (Befall). A healing shot (Grace) goes to the friendly creature with
    /// the least share of its health instead. variant (RageFire passes 0) changes nothing.
    /// Returns whether a shot was fired.
    /// </summary>
    public bool attackAction(float damage, attackmodifier modifier, GameObject target, bool isAttack, bool ignoreOthers, bool isHealing, bulletEffect effect = null, int variant = 0)
    {
        if (isHealing)
        {
            creature friend = mostHurtFriend();
            if (friend == null)
            {
                return false;
            }
            healBullet h = Instantiate(healBulletPrefab, transform.position, Quaternion.identity);
            h.target = friend.gameObject;
            h.source = this;
            h.damage = damage;
            h.ignoreOthers = true;
            h.setAttackModifier(modifier.makecopy());
            h.setBulletEffect(effect);
            return true;
        }
        if (target == null)
        {
            Enemy nearest = nearestEnemy(isAttack ? actualRange : float.MaxValue);
            target = nearest == null ? null : nearest.gameObject;
        }
        if (target == null)
        {
            return false;
        }
        shoot(damage, modifier, target, ignoreOthers, effect);
        for (int i = 0; isAttack && i < modifier.specialAttackGrantee[3]; i++)
        {
            shoot(damage, modifier, target, true, new bulletEffect(Color.white, 10, null, bulletMoveType.projectile));
        }
        return true;
    }

    void shoot(float damage, attackmodifier modifier, GameObject target, bool ignoreOthers, bulletEffect effect)
    {
        bullet b = Instantiate(bulletPrefab, transform.position, Quaternion.identity);
        b.target = target;
        b.source = this;
        b.damage = damage;
        b.ignoreOthers = ignoreOthers;
        b.setAttackModifier(modifier.makecopy());
        b.setBulletEffect(effect);
    }

    /// <summary>
    /// The nearest living enemy within the distance, or null.
    /// </summary>
    public Enemy nearestEnemy(float within)
    {
        Enemy nearest = null;
        float best = within;
        foreach (Enemy e in gamemanager.enemiesList)
        {
            float d = utils.distanceFrom(transform.position, e.transform.position);
            if (d <= best && e.currentHealth > 0)
            {
                best = d;
                nearest = e;
            }
        }
        return nearest;
    }

    /// <summary>
    /// Of its owner's standing runics and the puppets, the one with the least share of its health.
    /// </summary>
    creature mostHurtFriend()
    {
        List<creature> friends = new List<creature>();
        foreach (runic r in findPlayer().ownedRunics)
        {
            if (r.placedgrid != null && r.placedgrid.isValidGrid)
            {
                friends.Add(r);
            }
        }
        foreach (puppet p in gamemanager.puppetsList)
        {
            friends.Add(p);
        }
        creature most = null;
        foreach (creature c in friends)
        {
            if (most == null || c.currentHealth / c.health < most.currentHealth / most.health)
            {
                most = c;
            }
        }
        return most;
    }

    /// <summary>
    /// count strikes, each at a random enemy within range of it (999: anywhere), each an
    /// attackAction with the flags passed on.
    /// </summary>
    public void doMultiAttack(float damage, attackmodifier modifier, int count, float range, bool isAttack, bool ignoreOthers, bulletEffect effect)
    {
        for (int i = 0; i < count; i++)
        {
            List<Enemy> picked = gamemanager.pickRandomEnemies(1, transform.position, range, null);
            if (picked.Count > 0)
            {
                attackAction(damage, modifier, picked[0].gameObject, isAttack, ignoreOthers, false, effect);
            }
        }
    }

    /// <summary>
    /// A shot with no target flying at angle (radians, 0 = to the right, where enemies come from)
    /// at speed (an effect's own speed wins, as in abstractBullet.Start); a piercing one goes on
    /// through the enemies it hits.
    /// </summary>
    public void targetlessAttack(float damage, float speed, float angle, attackmodifier modifier, bool canPierce, bulletEffect effect = null)
    {
        targetlessBullet b = Instantiate(targetlessBulletPrefab, transform.position, Quaternion.identity);
        b.source = this;
        b.damage = damage;
        b.defaultSpeed = speed;
        b.angle = angle;
        b.canPierce = canPierce;
        b.setAttackModifier(modifier.makecopy());
        b.setBulletEffect(effect);
    }

    /// <summary>
    /// An area of the given range (as the explosion slot counts it) at offset from the runic that
    /// hits every enemy in it once.
    /// </summary>
    public void hitboxAttack(float damage, Vector3 offset, float range, attackmodifier modifier)
    {
        damageHitBox box = Instantiate(hitBoxPrefab, transform.position + offset, Quaternion.identity);
        box.source = this;
        box.damage = damage;
        box.range = range;
        box.setAttackModifier(modifier.makecopy());
    }

    /// <summary>
    /// A hit (from a source) goes through its skills' calculateDamageTaken first; a cost it pays
    /// (no source) does not. At no health left it stands down (getValidity) until healed or the
    /// wave ends.
    /// </summary>
    public override float loseHealth(float amount, creature source = null)
    {
        if (source != null && currentHealth > 0)
        {
            foreach (skill s in skills())
            {
                amount = s.calculateDamageTaken(amount);
            }
        }
        return base.loseHealth(amount, source);
    }

    /// <summary>
    /// Its skills' calculateDamageDealt, then its powers'.
    /// </summary>
    public override float calculateDamageDealt(float damage)
    {
        foreach (skill s in skills())
        {
            damage = s.calculateDamageDealt(damage);
        }
        return base.calculateDamageDealt(damage);
    }

    /// <summary>
    /// Up to overHealMax times its health (the Priest kind raises it above 1); its skills hear of
    /// it (onHealed).
    /// </summary>
    public override void heal(float amount)
    {
        currentHealth = Mathf.Max(currentHealth, Mathf.Min(health * findPlayer().overHealMax, currentHealth + amount));
        showHealth();
        foreach (skill s in skills())
        {
            s.onHealed(amount);
        }
    }

    /// <summary>
    /// Mana up to maxMana (a runic without mana gains none); while its skill enchants, the mana
    /// goes into the enchant instead (skill.furtherEnchant, one per attack's worth).
    /// </summary>
    public void regenMana(float amount)
    {
        if (maxMana <= 0)
        {
            return;
        }
        if (inherentSkill != null && inherentSkill.isEnchanting)
        {
            inherentSkill.furtherEnchant(amount / manaPerAttack);
            return;
        }
        mana = Mathf.Min(maxMana, mana + amount);
    }

    /// <summary>
    /// The element vitality (playerManager.elementVitality), compared with
    /// Elemental.vitalityBuffThresholds.
    /// </summary>
    public float getSkillBoost()
    {
        return findPlayer().elementVitality;
    }

    /// <summary>
    /// Whether it can act: in battle, on a board tile, with health left.
    /// </summary>
    public bool getValidity()
    {
        return gameManager.inBattle && placedgrid != null && placedgrid.isValidGrid && currentHealth > 0;
    }

    public List<abstractKind> getRunicClass()
    {
        return getData() == null ? new List<abstractKind>() : kindsOf(runicdata.runicClass);
    }

    public List<abstractKind> getRunicRace()
    {
        return getData() == null ? new List<abstractKind>() : kindsOf(runicdata.runicRace);
    }

    /// <summary>
    /// The atlas kinds of the names; an unknown kind name is left out.
    /// </summary>
    List<abstractKind> kindsOf(string[] names)
    {
        List<abstractKind> kindLists = new List<abstractKind>();
        foreach (string s in names)
        {
            abstractKind k = (abstractKind)theAtlas.kindsAtlas[s];
            if (k != null)
            {
                kindLists.Add(k);
            }
        }
        return kindLists;
    }

    /// <summary>
    /// Takes ratio of other's XP and removes other from the game: from its tile, from the owned
    /// runics, and destroyed. Merges pass ratio 1, crafting (fromCrafting) 0.8.
    /// </summary>
    public void absorbXP(runic other, float ratio = 1f, bool fromCrafting = false)
    {
        if (other == null || other == this)
        {
            return;
        }
        xp += other.xp * ratio;
        other.remove();
    }

    /// <summary>
    /// Tier-6 runics are only crafted from recipes, never offered in the shop, so two copies merge
    /// instead of three.
    /// </summary>
    public bool canMergeBy2()
    {
        return getData() != null && runicdata.tier >= 6;
    }

    /// <summary>
    /// Another runic with the same ID and star.
    /// </summary>
    public bool isEquivalent(runic other)
    {
        return other != null && other != this && other.runicID == runicID && other.star == star;
    }

    public bool isEquivalent(string id, int star)
    {
        return runicID == id && this.star == star;
    }

    /// <summary>
    /// Brings the skill to the level of the star and experience (a new skill, since skill.setLevel
    /// scales its bonuses from what they are), then the stats. Before the runic starts there is no
    /// skill yet; Start makes it at that level.
    /// </summary>
    public void resetStarsByStar()
    {
        if (inherentSkill != null && inherentSkill.level != skillLevel())
        {
            bool reapply = gridEffectsApplied;
            applyGridAffects(-1);
            loadSkill();
            if (reapply)
            {
                applyGridAffects(1);
            }
        }
        resetBaseStats();
    }

    /// <summary>
    /// Everything that follows from the star and the board: the skill's level and the stats.
    /// </summary>
    public void resetAllStats()
    {
        resetStarsByStar();
    }

    /// <summary>
    /// Crafted alone: it becomes an equipment carrying its skill at its star, made at position (the
    /// result slot, which it takes when free), and leaves the board and the owned runics.
    /// </summary>
    public void sacrificeToEquipment(Vector3 position)
    {
        abstractEquipment e = Instantiate(findPlayer().knapsackpanel.equipment, new Vector3(position.x, position.y, -.2f), Quaternion.identity).GetComponent<abstractEquipment>();
        e.applyEquipmentData(new equipmentData(runicdata.skillName, runicdata.skillName, true, star, tier));
        foreach (baseGrid g in gamemanager.specialGrids)
        {
            if (g.placedObject == null && g.isOnGrid(position))
            {
                g.acceptObject(e);
                break;
            }
        }
        remove();
    }

    /// <summary>
    /// A text above it that rises for stayTime seconds and goes.
    /// </summary>
    public void generateAnimatedText(string prefix, string content, string postfix, Color color, float stayTime)
    {
        TextMeshProUGUI t = Instantiate(animatedTextPrefab, transform.position + new Vector3(0, 1.5f, -1), Quaternion.identity);
        t.text = prefix + content + postfix;
        t.color = color;
        StartCoroutine(rise(t.transform, stayTime));
        Destroy(t.gameObject, stayTime);
    }

    System.Collections.IEnumerator rise(Transform t, float stayTime)
    {
        while (t != null)
        {
            t.position += new Vector3(0, Time.deltaTime / stayTime, 0);
            yield return null;
        }
    }

    /// <summary>
    /// Shows this runic in the runic info panel and tints it while selected.
    /// </summary>
    public override void select()
    {
        base.select();
        iconImage.GetComponent<SpriteRenderer>().color = Color.yellow;
        uimanager.selectedRunic = this;
        if (uimanager.runicDisplay != null)
        {
            uimanager.runicDisplay.gameObject.SetActive(true);
            uimanager.runicDisplay.updateDisplay(this);
        }
    }

    public override void unselect()
    {
        bool wasSelected = selected;
        base.unselect();
        if (wasSelected)
        {
            iconImage.GetComponent<SpriteRenderer>().color = basecolor;
        }
        if (uimanager != null && uimanager.selectedRunic == this)
        {
            uimanager.selectedRunic = null;
            if (uimanager.runicDisplay != null)
            {
                uimanager.runicDisplay.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Applies (+1) or removes (-1) its skill's effects on the tiles around it; each only once,
    /// so a skill made after the runic was placed is not removed before it was applied.
    /// </summary>
    public override void applyGridAffects(int magnitude)
    {
        base.applyGridAffects(magnitude);
        if (placedgrid == null)
        {
            return;
        }
        if (magnitude > 0 && !gridEffectsApplied)
        {
            foreach (skill s in skills())
            {
                s.applyGridEffects(1);
            }
            gridEffectsApplied = true;
        }
        else if (magnitude < 0 && gridEffectsApplied)
        {
            foreach (skill s in skills())
            {
                s.applyGridEffects(-1);
            }
            gridEffectsApplied = false;
        }
    }

    /// <summary>
    /// Each stat is (base x star multiplier + skill bonuses + the player's bonuses for its kinds)
    /// x skill multipliers x the player's multipliers for its kinds x its tile's multiplier.
    /// Attack, armor and health are multiplied by starUpMult for each star above 1. Current
    /// health keeps its share of health.
    /// </summary>
    public override void resetBaseStats()
    {
        base.resetBaseStats();
        if (getData() == null)
        {
            return;
        }
        playerManager player = findPlayer();
        string[] kinds = getKinds();
        float starMult = Mathf.Pow(starUpMult, star - 1);

        // attack, armor, health, range, attack speed
        float[] bonus = new float[5];
        float[] mult = { 1f, 1f, 1f, 1f, 1f };
        foreach (skill s in skills())
        {
            bonus[0] += s.getAttackBonus();
            bonus[1] += s.getArmorBonus();
            bonus[2] += s.getHealthBonus();
            bonus[3] += s.getRangeBonus();
            bonus[4] += s.getAttackSpeedBonus();
            mult[0] *= s.getAttackMult();
            mult[1] *= s.getArmorMult();
            mult[2] *= s.getHealthMult();
            mult[3] *= s.getRangeMult();
            mult[4] *= s.getAttackSpeedMult();
        }

        float healthShare = health > 0 ? currentHealth / health : 1;

        attack = player.calcAttackBonus(runicdata.baseAttack * starMult + bonus[0], kinds) * player.calcAttackMult(mult[0], kinds);
        armor = player.calcArmorBonus(runicdata.baseArmor * starMult + bonus[1], kinds) * player.calcArmorMult(mult[1], kinds);
        health = player.calcHealthBonus(runicdata.baseHealth * starMult + bonus[2], kinds) * player.calcHealthMult(mult[2], kinds);
        range = player.calcRangeBonus(runicdata.range + bonus[3], kinds) * player.calcRangeMult(mult[3], kinds);
        attackSpeed = player.calcAttackSpeedBonus(runicdata.baseAttackSpeed + bonus[4], kinds) * player.calcAttackSpeedMult(mult[4], kinds);
        if (placedgrid != null)
        {
            attack = placedgrid.calcAttackMult(attack);
            armor = placedgrid.calcArmorMult(armor);
            health = placedgrid.calcHealthMult(health);
            range = placedgrid.calcRangeMult(range);
            attackSpeed = placedgrid.calcAttackSpeedMult(attackSpeed);
        }
        // Tiles are 3.5 wide.
        actualRange = (range + 0.5f) * 3.5f;
        maxMana = runicdata.maxMana;
        startingMana = maxMana > 0 ? Mathf.Min(player.calcManaBonus(0, kinds), maxMana) : 0;
        currentHealth = health * healthShare;

        if (selected && uimanager != null && uimanager.selectedRunic == this && uimanager.runicDisplay != null)
        {
            uimanager.runicDisplay.updateDisplay(this);
        }
    }

    /// <summary>
    /// A runic the player gets from a card: merged with its owned equivalents, then owned.
    /// </summary>
    public override void acquiredByPlayer()
    {
        base.acquiredByPlayer();
        inShopOrLibrary = false;
        playerManager player = findPlayer();
        if (player.findEquivalents(this))
        {
            resetStarsByStar();
        }
        if (!player.ownedRunics.Contains(this))
        {
            player.ownedRunics.Add(this);
        }
    }

    /// <summary>
    /// Sold: leaves its tile and the owned runics, then is destroyed.
    /// </summary>
    public override void remove()
    {
        unselect();
        if (placedgrid != null)
        {
            placedgrid.loseObject(this);
            placedgrid = null;
        }
        findPlayer().ownedRunics.Remove(this);
        base.remove();
    }

    public override void setImage()
    {
        if (runicdata == null)
        {
            return;
        }
        iconImage.GetComponent<SpriteRenderer>().sprite = runicdata.image;
        if (objectImage != null && objectImage.GetComponent<SpriteRenderer>() != null)
        {
            objectImage.GetComponent<SpriteRenderer>().sprite = runicdata.image;
        }
    }

    /// <summary>
    /// The atlas entry for runicID (null for an unknown ID); its tier becomes the runic's.
    /// </summary>
    private runicData getData()
    {
        if (runicdata == null || runicdata.runicID != runicID)
        {
            if (theAtlas == null)
            {
                theAtlas = GameObject.Find("atlasManager").GetComponent<runicsAtlas>();
            }
            runicdata = theAtlas.getRunicDataByID(runicID);
            if (runicdata != null)
            {
                tier = runicdata.tier;
            }
        }
        return runicdata;
    }

    /// <summary>
    /// Its class and race IDs, as playerManager's calc... take them.
    /// </summary>
    private string[] getKinds()
    {
        string[] kinds = new string[runicdata.runicClass.Length + runicdata.runicRace.Length];
        runicdata.runicClass.CopyTo(kinds, 0);
        runicdata.runicRace.CopyTo(kinds, runicdata.runicClass.Length);
        return kinds;
    }

    /// <summary>
    /// A runic can be merged or stat-checked before its Start has found the player.
    /// </summary>
    private playerManager findPlayer()
    {
        if (playermanager == null)
        {
            playermanager = GameObject.Find("implicitPlayer").GetComponent<playerManager>();
        }
        return playermanager;
    }

    /// <summary>
    /// Makes its skill from Resources "skillsPrefab/&lt;skillName&gt;" under this runic, at the level of
    /// its star and experience, replacing any skill it had. A missing prefab leaves it without a
    /// skill.
    /// </summary>
    private void loadSkill()
    {
        if (inherentSkill != null)
        {
            Destroy(inherentSkill.gameObject);
            inherentSkill = null;
        }
        skill toLoad = Resources.Load<skill>("skillsPrefab/" + runicdata.skillName);
        if (toLoad == null)
        {
            return;
        }
        inherentSkill = Instantiate(toLoad, transform.position, Quaternion.identity, transform);
        inherentSkill.skillID = runicdata.skillName;
        inherentSkill.Owner = this;
        inherentSkill.Init();
        inherentSkill.setLevel(skillLevel());
        inherentSkill.onApplyedToRunic();
    }
}
