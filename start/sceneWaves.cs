using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Waves and enemies: the front line, the enemy prefabs, the shots runics fire, health bars, the
/// texts rising over runics, the summoned skeleton, the wave's texts in battle and the end panel.
/// </summary>
public static partial class scene
{
    static readonly string[] enemyKinds = { "Goblin", "Runner", "Slime", "Brute", "Shieldbearer", "Hexer", "Bat", "OgreKing", "BoneColossus", "Warlord" };
    // health, attack, armor, speed (world units a second) at wave 1, difficulty 1
    static readonly float[,] enemyStats = {
        { 20, 2, 0, 3.5f }, { 12, 1, 0, 6 }, { 15, 1, 0, 2.5f }, { 60, 5, 2, 2 }, { 30, 2, 10, 2.5f },
        { 18, 2, 1, 3 }, { 10, 1, 0, 5.5f }, { 400, 15, 3, 1.75f }, { 350, 12, 12, 1.5f }, { 300, 12, 5, 2 } };

    static partial void waves()
    {
        Transform battle = ui.battleUI.transform;
        ui.waveText = text("waveText", battle);
        ui.mdpsText = text("mdpsText", battle);
        ui.spoilsText = text("spoilsText", battle);
        ui.starsText = text("starsText", battle);

        // The front line stands at the right edge of the player's side.
        GameObject front = Host.Create("theRedLine");
        front.transform.position = new Vector3(0, 0, -0.1f);
        front.AddComponent<SpriteRenderer>().sprite = Host.CreateSprite("redLine");
        gm.theRedLine = front.AddComponent<battleFront>();
        gm.theRedLine.gm = gm;
        gm.theRedLine.defenceText = text("defenceText", front.transform);
        front.SetActive(false);

        waveManager waves = gm.GetComponent<waveManager>();
        waves.enemyPrefabs = new Enemy[7];
        waves.bossPrefabs = new Enemy[3];
        for (int i = 0; i < enemyKinds.Length; i++)
        {
            GameObject go = Host.CreatePrefab(enemyKinds[i]);
            go.tag = "Enemy";
            Collider c = go.AddComponent<Collider>();
            c.isTrigger = true;
            c.size = new Vector3(2.5f, 2.5f, 1);
            Enemy e = go.AddComponent<Enemy>();
            e.iconImage = Host.Create("image", go.transform);
            e.iconImage.AddComponent<SpriteRenderer>().sprite = Host.CreateSprite("enemyResources/" + enemyKinds[i]);
            e.healthBar = healthBar(go.transform);
            e.health = e.currentHealth = enemyStats[i, 0];
            e.attack = enemyStats[i, 1];
            e.armor = enemyStats[i, 2];
            e.speed = enemyStats[i, 3];
            e.isBoss = i >= 7;
            e.cashReward = e.isBoss ? 10 : 2;
            e.soulReward = e.isBoss ? 10 : 1;
            if (e.isBoss)
            {
                waves.bossPrefabs[i - 7] = e;
            }
            else
            {
                waves.enemyPrefabs[i] = e;
            }
        }

        // Shots: trigger colliders; the explosion and healing areas they leave are prefabs too.
        damageHitBox hitBox = shot<damageHitBox>("damageHitBox", 1);
        healingHitBox healBox = shot<healingHitBox>("healingHitBox", 1);
        bullet b = shot<bullet>("bullet", 0.5f);
        b.trail = Host.Create("trail", b.transform).AddComponent<TrailRenderer>();
        b.bounceRange = Host.Create("bounceRange", b.transform);
        b.explodeHitbox = hitBox.gameObject;
        b.bulletEffectImage = Host.CreatePrefab("bulletEffectImage");
        Host.Create("image", b.bulletEffectImage.transform).AddComponent<SpriteRenderer>();
        targetlessBullet tb = shot<targetlessBullet>("targetlessBullet", 0.5f);
        tb.explodeHitbox = hitBox.gameObject;
        healBullet hb = shot<healBullet>("healBullet", 0.5f);
        hb.trail = Host.Create("trail", hb.transform).AddComponent<TrailRenderer>();
        hb.healingHitBox = healBox.gameObject;
        gm.runic.bulletPrefab = b;
        gm.runic.targetlessBulletPrefab = tb;
        gm.runic.healBulletPrefab = hb;
        gm.runic.hitBoxPrefab = hitBox;
        gm.runic.healthBar = healthBar(gm.runic.transform);
        gm.runic.animatedTextPrefab = Host.CreatePrefab("animatedText").AddComponent<TextMeshProUGUI>();

        // The skeleton SummonSkeleton raises: a friendly creature with a health bar.
        GameObject skeleton = Host.CreatePrefab("skeleton");
        skeleton.tag = "FriendlyCreature";
        skeleton.AddComponent<Collider>().size = new Vector3(2, 2, 1);
        puppet p = skeleton.AddComponent<puppet>();
        p.iconImage = Host.Create("image", skeleton.transform);
        p.puppetSprite = p.iconImage.AddComponent<SpriteRenderer>();
        p.healthBar = healthBar(skeleton.transform);
        ((SummonSkeleton)Resources.Load<skill>("skillsPrefab/SummonSkeleton")).puppet = skeleton;

        // The end of a battle: the score, the wave reached and the spoils revealed one by one.
        Transform end = panel("endPanel", null, false).transform;
        ui.endPanel = end.gameObject;
        ui.endTitleText = text("endTitle", end);
        ui.endScoreText = text("endScore", end);
        ui.endWaveText = text("endWave", end);
        ui.endSpoilsText = text("endSpoils", end);
        gm.endGameSpoilsIndicator = Host.Create("endSpoilsPanel", end).AddComponent<itemPanel>();
        gm.endGameSpoilsIndicator.spoilItem = Host.CreatePrefab("spoil").AddComponent<TextMeshProUGUI>();
        button("backToMenu", end, gm.backToMenu);
    }

    /// <summary>
    /// A health bar (its fill a sprite named "bar") with the row of power icons under it.
    /// </summary>
    static healthBarManager healthBar(Transform parent)
    {
        healthBarManager bar = Host.Create("healthBar", parent).AddComponent<healthBarManager>();
        bar.healthBar = Host.Create("bar", bar.transform).AddComponent<Image>();
        bar.healthBar.sprite = Host.CreateSprite("bar");
        bar.healthBar.color = Color.green;
        bar.healthBarBG = Host.Create("barBackground", bar.transform).AddComponent<Image>();
        bar.healthBarBG.color = Color.black;
        bar.powersIndicator = Host.Create("powers", bar.transform);
        bar.powersIndicateImage = Host.CreatePrefab("power");
        bar.powersIndicateImage.AddComponent<Image>();
        text("stacks", bar.powersIndicateImage.transform);
        return bar;
    }

    /// <summary>
    /// A shot prefab: a trigger collider of the given size with a mesh (its trail colour) and a
    /// sprite named after it.
    /// </summary>
    static T shot<T>(string name, float size) where T : abstractBullet
    {
        GameObject go = Host.CreatePrefab(name);
        Collider c = go.AddComponent<Collider>();
        c.isTrigger = true;
        c.size = new Vector3(size, size, 1);
        go.AddComponent<MeshRenderer>();
        Host.Create("image", go.transform).AddComponent<SpriteRenderer>().sprite = Host.CreateSprite(name);
        return go.AddComponent<T>();
    }
}
