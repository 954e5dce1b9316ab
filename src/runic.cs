using System.Collections.Generic;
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
    public float xp = 0;
    public skill inherentSkill;
    public abstractEquipment equipped1;
    /// <summary>
    /// The shots and hit boxes its attacks make.
    /// </summary>
    public bullet bulletPrefab;
    public targetlessBullet targetlessBulletPrefab;
    public healBullet healBulletPrefab;
    public damageHitBox hitBoxPrefab;

    private runicsAtlas theAtlas;
    private bool gridEffectsApplied = false;
    private float attackCooldown = 0;

    /// <summary>
    /// Takes its data from the atlas by runicID: tier, name, image, and its skill at the level of
    /// its star. A runic can be placed on a tile before it starts; the skill's grid effects are
    /// applied now in that case.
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
        showHealth();
    }

    /// <summary>
    /// Its health bar shows while it is on a board tile; standing there in battle it shoots the
    /// nearest enemy in range at its attack speed.
    /// </summary>
    void Update()
    {
        base.Update();
        if (healthBar != null)
        {
            healthBar.gameObject.SetActive(placedgrid != null && placedgrid.isValidGrid);
        }
        attackCooldown -= Time.deltaTime;
        if (getValidity() && attackCooldown <= 0 && attackAction(attack, getAttackModifier(), null, true, false, false, inherentSkill != null ? inherentSkill.getBulletEffect() : null))
        {
            attackCooldown = 1 / attackSpeed;
        }
    }

    public void endOfSecond()
    {
        foreach (skill s in skills())
        {
            s.triggerEndOfSec();
        }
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
    private List<skill> skills()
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

    public attackmodifier getAttackModifier()
    {
        return new attackmodifier();
    }

    /// <summary>
    /// target null lets the runic choose one. The flag meanings are read from the callers:
    /// skill strikes pass (true, false, false), spawn reactions (false, true, false) and the heal
    /// shot of Grace (true, false, true). Returns whether an attack was made.
    /// </summary>
    public bool attackAction(float damage, attackmodifier modifier, GameObject target, bool isMainAttack, bool ignoreOthers, bool isHealing, bulletEffect effect = null, int variant = 0)
    {
        if (target == null)
        {
            Enemy nearest = nearestEnemyInRange();
            target = nearest == null ? null : nearest.gameObject;
        }
        // A heal shot is not an attack on an enemy.
        if (target == null || isHealing)
        {
            return false;
        }
        bullet b = Instantiate(bulletPrefab, transform.position, Quaternion.identity);
        b.target = target;
        b.source = this;
        b.damage = damage;
        b.ignoreOthers = ignoreOthers;
        b.setAttackModifier(modifier);
        b.setBulletEffect(effect);
        return true;
    }

    /// <summary>
    /// The nearest enemy within actualRange, or null.
    /// </summary>
    public Enemy nearestEnemyInRange()
    {
        Enemy nearest = null;
        float best = actualRange;
        foreach (Enemy e in gamemanager.enemiesList)
        {
            float d = utils.distanceFrom(transform.position, e.transform.position);
            if (d <= best)
            {
                best = d;
                nearest = e;
            }
        }
        return nearest;
    }

    public void doMultiAttack(float damage, attackmodifier modifier, int count, int maxTargets, bool isMainAttack, bool distinctTargets, bulletEffect effect)
    {

    }

    /// <summary>
    /// angle is in radians.
    /// </summary>
    public void targetlessAttack(float damage, float speed, float angle, attackmodifier modifier, bool canPierce, bulletEffect effect = null)
    {

    }

    public void hitboxAttack(float damage, Vector3 offset, float range, attackmodifier modifier)
    {

    }

    /// <summary>
    /// At no health left it stands down (getValidity) until healed or the wave ends.
    /// </summary>
    public void loseHealth(float amount, creature source = null)
    {
        currentHealth = Mathf.Max(0, currentHealth - amount);
        showHealth();
    }

    public void regenMana(float amount)
    {

    }

    public power findPowerByStr(string id)
    {
        foreach (power p in powers)
        {
            if (p.id == id)
            {
                return p;
            }
        }
        return null;
    }

    public void removePowerByStr(string id)
    {
        power p = findPowerByStr(id);
        while (p != null)
        {
            powers.Remove(p);
            p = findPowerByStr(id);
        }
    }

    /// <summary>
    /// Compared with Elemental.vitalityBuffThresholds.
    /// </summary>
    public float getSkillBoost()
    {
        return 0;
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
        List<abstractKind> kindLists = new List<abstractKind>();
        if (getData() == null)
        {
            return kindLists;
        }
        foreach (string s in runicdata.runicClass)
        {
            // An unknown kind name is left out.
            abstractKind k = (abstractKind)theAtlas.kindsAtlas[s];
            if (k != null)
            {
                kindLists.Add(k);
            }
        }
        return kindLists;
    }

    public List<abstractKind> getRunicRace()
    {
        List<abstractKind> kindLists = new List<abstractKind>();
        if (getData() == null)
        {
            return kindLists;
        }
        foreach (string s in runicdata.runicRace)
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
        other.unselect();
        if (other.placedgrid != null)
        {
            other.placedgrid.loseObject(other);
            other.placedgrid = null;
        }
        findPlayer().ownedRunics.Remove(other);
        Destroy(other.gameObject);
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
    /// Brings the skill to the level of the star (a new skill, since skill.setLevel scales its
    /// bonuses from what they are), then the stats. Before the runic starts there is no skill
    /// yet; Start makes it at the star.
    /// </summary>
    public void resetStarsByStar()
    {
        if (inherentSkill != null && inherentSkill.level != Mathf.Min(Mathf.Max(star, 1), 4))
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

    public void sacrificeToEquipment(Vector3 position)
    {

    }

    public void generateAnimatedText(string prefix, string content, string postfix, Color color, float stayTime)
    {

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
        if (inherentSkill == null || placedgrid == null)
        {
            return;
        }
        if (magnitude > 0 && !gridEffectsApplied)
        {
            inherentSkill.applyGridEffects(1);
            gridEffectsApplied = true;
        }
        else if (magnitude < 0 && gridEffectsApplied)
        {
            inherentSkill.applyGridEffects(-1);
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
        foreach (skill s in new skill[] { inherentSkill, equipped1 != null ? equipped1.appliedSkill : null })
        {
            if (s == null)
            {
                continue;
            }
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
    /// its star, replacing any skill it had. A missing prefab leaves it without a skill.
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
        inherentSkill.setLevel(star);
    }
}
