/*
 * This is the base component for runic skills. It holds per-level value tables, virtual hooks for
 * activation, wave and second ticks, enemy spawns, damage changes, attack modifiers and grid
 * auras, and shared mining, timed-enchant and description logic. Subclasses fill their tables in
 * Start or Awake and then run this Start, which resolves the name, description and image and
 * caches the scene managers. Most hooks read their table entry at level - 1, so level must stay
 * within 1 to 4.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class skill : MonoBehaviour, visible
{
    /// <summary>
    /// Valid levels are 1 to 4; the tables are indexed with level - 1.
    /// </summary>
    public int level = 1;
    /// <summary>
    /// Per-level tables hold one entry per level. parseDescription renders xAmount, yAmount,
    /// damageBonus and healBonus into the description text.
    /// </summary>
    protected float[] damageAmount = new float[4];
    protected float[] damageBonus = new float[4];
    protected float[] healAmount = new float[4];
    protected float[] healBonus = new float[4];
    protected float[] xAmount = new float[4];
    protected float[] yAmount = new float[4];
    /// <summary>
    /// Flat stat additions read by the getters: slot 0 is attack, 1 armor, 2 health, 3 range and 4
    /// attack speed. Slot 5 has no getter here.
    /// </summary>
    protected float[] statsBonus = new float[6];
    /// <summary>
    /// Multipliers use the same slot order and default to 1.
    /// </summary>
    protected float[] statsMult = { 1f, 1f, 1f, 1f, 1f, 1f };
    protected float[] specialAttackGrantee = new float[6];
    protected float specialBulletSpeed = 10f;
    public float mineReq = 100f;
    public string skillID = "";
    public string skillName = "";
    public string skillDescription = "";
    /// <summary>
    /// Each row is a {dx, dy} offset from the owner's cell. The array is empty by default, so
    /// applyGridEffects does nothing.
    /// </summary>
    public int[,] gridEffects = new int[0, 0];
    public float manaReq = -1;
    public runic Owner;
    public SkillTriggerType type;//SkillTriggerType
    public GameObject implicitplayer;
    //================private room====================
    protected playerManager playermanager;
    protected gameManager gamemanager;
    public bool hasStatsBonus = false;
    public bool hasAttackGrantees = false;
    /// <summary>
    /// minePower is the rate added on each mine call, and 0 makes mine return at once. mineProgress
    /// below it carries leftover progress under mineReq between calls.
    /// </summary>
    protected float minePower = 0;
    protected float mineProgress = 0;
    public GameObject Icon;
    public Sprite skillImage;
    //================private room====================
    public virtual void Init()
    {
        // Subclasses declare their own non-public Start, which hides this one, so reflection on
        // the runtime type finds and calls it. When none exists, GetMethod returns null and the ?.
        // skips the call.
        Start();
        if (this.GetType() != typeof(skill))
        {
            this.GetType().GetMethod("Start", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)?.Invoke(this, null);
        }
    }
    public void Start()
    {
        // Without an atlas entry, the ID doubles as the name and the description stays empty.
        if (runicsAtlas.skillsTextAtlas.ContainsKey(skillID))
        {
            skillName = ((description)runicsAtlas.skillsTextAtlas[skillID]).name;
            parseDescription();
        }
        else
        {
            skillName = skillID;
            skillDescription = "";
        }
        
        implicitplayer = GameObject.Find("implicitPlayer");
        playermanager = implicitplayer.GetComponent<playerManager>();
        gamemanager = GameObject.Find("gameManager").GetComponent<gameManager>();
        // An empty name skips loading the image from skillsImages/ plus the ID.
        if(skillName != "")
        {
            skillImage = Resources.Load("skillsImages/" + skillID, typeof(Sprite)) as Sprite;
        }

    }


    // Update is called once per frame
    void Update()
    {

    }

    //不调用攻击action！
    public virtual void triggerEndOfSec()
    {

    }


    public virtual void triggerEndOfWave()
    {

    }

    public virtual void triggerStatsBonus(float[] runicStats)
    {
    }

    public virtual void activate()
    {
       
    }

    public virtual bool getAvalibility()
    {
        return true;
    }

    public virtual float getAttackBonus()
    {
        return statsBonus[0];
    }

    public virtual float getAttackMult()
    {
        return statsMult[0];
    }

    public virtual float getArmorBonus()
    {
        return statsBonus[1];
    }

    public virtual float getArmorMult()
    {
        return statsMult[1];
    }

    public virtual float getHealthBonus()
    {
        return statsBonus[2];
    }

    public virtual float getHealthMult()
    {
        return statsMult[2];
    }

    public virtual float getRangeBonus()
    {
        return statsBonus[3];
    }

    public virtual float getRangeMult()
    {
        return statsMult[3];
    }

    public virtual float getAttackSpeedBonus()
    {
        return statsBonus[4];
    }

    public virtual float getAttackSpeedMult()
    {
        return statsMult[4];
    }

    public virtual float[] getAttackGranteeBonus()
    {
        return specialAttackGrantee;
    }

    public void upgrade()
    {
        level++;
    }

    public virtual void setLevel(int level)
    {
        // Out-of-range requests clamp to 4 or 1 and stop there, so stats, grantees and the
        // description are rescaled only for levels 1 to 4.
        if (level > 4)
        {
            this.level = 4;
        }
        else if (level <= 0)
        {
            this.level = 1;
        }
        else
        {
            this.level = level;

            if (hasStatsBonus)
            {
                // This scales the current values rather than fixed bases. The first three slots
                // double per level step and the other three multiply by level. From level 1,
                // setLevel(3) turns an attack bonus of 5 into 20 and a range bonus of 2 into 6.
                statsBonus = new float[] { statsBonus[0] * Mathf.Pow(2, level - 1), statsBonus[1] * Mathf.Pow(2, level - 1), statsBonus[2] * Mathf.Pow(2, level - 1), statsBonus[3] * level, statsBonus[4] * level, statsBonus[5] * level };
            }

            if (hasAttackGrantees)
            {
                // Slots 2 and 3 grow by level - 1 only when they are already non-zero, so a zero
                // grantee stays zero.
                specialAttackGrantee = new float[] { specialAttackGrantee[0], specialAttackGrantee[1], specialAttackGrantee[2] != 0 ? (specialAttackGrantee[2] + level - 1) : 0, specialAttackGrantee[3] != 0 ? (specialAttackGrantee[3] + level - 1) : 0, specialAttackGrantee[4], specialAttackGrantee[5] };
            }

            if (runicsAtlas.skillsTextAtlas.ContainsKey(skillID)) parseDescription();
        }
    }

    public GameObject getIcon(Vector3 targetPosition, Transform parent)
    {
        Icon = Resources.Load("UIResources/icon") as GameObject;
        GameObject icon = Instantiate(Icon, targetPosition, Quaternion.identity, parent);

        icon.GetComponent<iconManager>().setIconInfo(this);
        return icon;
    }

    public void mine()
    {
        if(minePower == 0)
        {
            return;
        }
        // Mining needs a placed cell with a non-negative mine type, which also indexes the sprite
        // name and the colour table below.
        if (Owner.placedgrid != null && Owner.placedgrid.mineType >= 0)
        {
            // Example: minePower 100 and efficiency 1.25 add 1250 progress. With mineReq 100 that
            // yields 12 mines and leaves 50.
            mineProgress += minePower * 10f * playermanager.miningEfficiency;
            float receive = Mathf.Floor(mineProgress / mineReq);
            mineProgress = mineProgress % mineReq;
            
            if (receive > 0)
            {

                playermanager.getMines(Owner.placedgrid.mineType, receive, true);

                // The floating text shows + and the count, then a rich-text mine sprite whose
                // number and colour come from the cell's mine type.
                generateText("+", utils.floatToStr(receive, true, true, false), "<sprite=\"mine" + (Owner.placedgrid.mineType + 1).ToString() + "\" index=0 color=\"" + runic.qualityColorStrings[Owner.placedgrid.mineType] + "\">", Color.white, 1.0f);
            }
        }
    }

    public float getSpecialBulletSpeed()
    {
        return specialBulletSpeed;
    }

    public virtual void generateText(string prefix, string content, string postfix, Color color, float stayTime)
    {
        Owner.generateAnimatedText(prefix, content, postfix, color, stayTime);
    }

    public virtual void onTakeDown()
    {

    }

    public virtual float calculateDamageTaken(float damage)
    {
        return damage;
    }

    public virtual void onEnemySpawn(Enemy e)
    {

    }

    public virtual List<power> getPowerInAttack()
    {
        return new List<power>();
    }

    /// <summary>
    /// Overrides that still want their getPowerInAttack powers must call this base, as RageFire
    /// does, or add them themselves, as SunChasing does.
    /// </summary>
    public virtual attackmodifier editModifier(attackmodifier modifier)
    {
        //givePowers
        foreach (power adding in getPowerInAttack())
        {
            modifier.powerApplied.Add(adding);
        }

        return modifier;
    }

    public virtual void applyGridEffects(int magnitude)
    {
        // For each offset that maps inside the grid, the loop applies the aura to that cell,
        // flashes the cell blue only when magnitude is 1, and calls resetBaseStats on any object
        // placed there.
        for (int i = 0; i < gridEffects.GetLength(0); i++)
        {
            int[] currentEffect = { gridEffects[i, 0], gridEffects[i, 1] };
            int[] currentGridPositions = { Owner.placedgrid.x, Owner.placedgrid.y };
            int[] r = utils.calculateEffectGrid(currentEffect, currentGridPositions);

            if (r[0] != -1 && r[1] != -1)
            {
                // Passing the x offset lets an aura treat left and right cells differently, as
                // SpiritForge does.
                applyStatsBonusToGrid(gamemanager.mapGrids[r[0]][r[1]], magnitude, currentEffect[0]);
                if(magnitude == 1){
                    gamemanager.mapGrids[r[0]][r[1]].tempSetGridColor(Color.blue, 1.0f);
                }
                if (gamemanager.mapGrids[r[0]][r[1]].placedObject != null)
                {
                    gamemanager.mapGrids[r[0]][r[1]].placedObject.resetBaseStats();
                }
            }
        }
    }

    public virtual void applyStatsBonusToGrid(baseGrid g, int magnitude, int x)
    {

    }

    public virtual bulletEffect getBulletEffect()
    {
        return new bulletEffect(Color.white);
    }

    /// <summary>
    /// Joins the values with / and wraps the entry at level - 1 in a red colour tag, so level 0
    /// highlights nothing. mult turns fractions into percentages: 0.5 with mult 100 shows as 50.
    /// </summary>
    public string parseArray(float[] arr, int level = 0, float mult = 1.0f)
    {
        string s = "";

        for (int i = 0; i < arr.Length; i++)
        {

            if (i != 0)
            {
                s += "/";
            }

            if (i == level - 1)
            {
                s += "<color=#ff0000>";
            }

            s += (arr[i] * mult).ToString();

            if (i == level - 1)
            {
                s += "</color>";
            }
        }

        return s;
    }

    public void parseDescription()
    {
        // The text always restarts from the atlas entry, so placeholders are refilled with the
        // current level highlighted.
        skillDescription = ((description)runicsAtlas.skillsTextAtlas[skillID]).full_description;
        if (skillDescription.Contains("!X!"))
        {
            skillDescription = skillDescription.Replace("!X!", parseArray(xAmount, level));
        }

        if (skillDescription.Contains("!Y!"))
        {
            skillDescription = skillDescription.Replace("!Y!", parseArray(yAmount, level));
        }

        // !D! and !H! show their bonuses times 100, so 0.5 appears as 50.
        if (skillDescription.Contains("!D!"))
        {
            skillDescription = skillDescription.Replace("!D!", parseArray(damageBonus, level, 100));
        }
        if (skillDescription.Contains("!H!"))
        {
            skillDescription = skillDescription.Replace("!H!", parseArray(healBonus, level, 100));
        }
    }

    public virtual float calculateElementVitalityDecayAmount(float amount)
    {
        return amount;
    }

    public virtual bool getAccessability()
    {
        return true;
    }

    public virtual void furtherEnchant(float amount)
    {

    }

    public bool isEnchanting = false;

    /// <summary>
    /// Sets the flag and starts a coroutine that calls endEnchant after the given number of
    /// seconds. Overrides of endEnchant call the base so the flag is cleared.
    /// </summary>
    public virtual void startEnchant(float time)
    {
        isEnchanting = true;
        StartCoroutine(enchant(time));
    }

    IEnumerator enchant(float time)
    {
        // WaitForSeconds uses scaled time, so a lower Time.timeScale also delays the end.
        yield return new WaitForSeconds(time);
        endEnchant();
    }

    public virtual void endEnchant()
    {        
        isEnchanting = false;
    }

    public virtual float calculateDamageDealt(float damage)
    {
        return damage;
    }

    public virtual void onHealed(float amount)
    {
    }

    public virtual void onApplyedToRunic()
    {
    }

    public virtual void onAppliedPowerTo(power p, creature c)
    {
        
    }
}
