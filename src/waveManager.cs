using UnityEngine;

/// <summary>
/// Sends the waves of enemies; it sits on the "gameManager" object beside gameManager and drives
/// its startOfWave, endOfWave and onEnemySpawn. A wave ends when all its enemies have come and
/// none is left; in a normal game the next one follows after a break.
/// </summary>
public class waveManager : MonoBehaviour
{
    /// <summary>
    /// The current wave of the running game; rewards and score scale with it.
    /// </summary>
    public static int waveNumber = 0;
    /// <summary>
    /// Where enemies come in: the column right of the board (tiles are 3.5 wide, row 0 at y = -7).
    /// </summary>
    public const float spawnX = 19.25f;

    /// <summary>
    /// The difficulty of the running game, as given to gameStart.
    /// </summary>
    public int difficulty = 1;
    /// <summary>
    /// autoWaves is false only for the tutorial run, whose waves the tutorial starts itself.
    /// </summary>
    public bool autoWaves = true;
    /// <summary>
    /// The ordinary kinds by the index a waveSpecifier gives them, and the bosses that lead every
    /// 10th wave in turn.
    /// </summary>
    public Enemy[] enemyPrefabs;
    public Enemy[] bossPrefabs;
    /// <summary>
    /// Seconds before the first wave and between waves.
    /// </summary>
    public float breakTime = 5;
    public float frontDefence = 100;

    private gameManager gm;
    private uiManager ui;
    /// <summary>
    /// The wave under way (null between waves), how many of its enemies came and since when.
    /// </summary>
    private waveSpecifier wave;
    private int spawned;
    private float waveTime;
    private float breakLeft = -1;
    private bool running = false;

    public void gameStart(int difficulty, bool autoWaves)
    {
        this.difficulty = difficulty;
        this.autoWaves = autoWaves;
        gm = GetComponent<gameManager>();
        ui = GetComponent<uiManager>();
        waveNumber = 0;
        wave = null;
        running = true;
        breakLeft = autoWaves ? breakTime : -1;
        gm.theRedLine.gameObject.SetActive(true);
        gm.theRedLine.setDefence(frontDefence);
        ui.updateWaveInfo(waveNumber);
    }

    public void gameEnd()
    {
        running = false;
        wave = null;
        gm.theRedLine.gameObject.SetActive(false);
    }

    /// <summary>
    /// Starts a wave as specified, or the next ordinary wave when specifier is null.
    /// </summary>
    public void waveStart(waveSpecifier specifier)
    {
        waveNumber++;
        wave = specifier ?? nextWave(waveNumber);
        spawned = 0;
        waveTime = 0;
        breakLeft = -1;
        ui.updateWaveInfo(waveNumber);
        gm.startOfWave();
        if (wave.isBossWave)
        {
            spawn(bossPrefabs[(Mathf.Max(waveNumber / 10, 1) - 1) % bossPrefabs.Length], 2);
        }
    }

    void Update()
    {
        if (!running)
        {
            return;
        }
        if (wave == null)
        {
            if (breakLeft > 0)
            {
                breakLeft -= Time.deltaTime;
                if (breakLeft <= 0)
                {
                    waveStart(null);
                }
            }
            return;
        }
        waveTime += Time.deltaTime;
        while (spawned < wave.enemyKinds.Length && wave.spawnTimes[spawned] <= waveTime)
        {
            spawn(enemyPrefabs[wave.enemyKinds[spawned]], wave.spawnRows[spawned]);
            spawned++;
        }
        if (spawned == wave.enemyKinds.Length && gm.enemiesList.Count == 0)
        {
            // The tutorial may start its next wave from endOfWave.
            wave = null;
            gm.endOfWave();
            if (autoWaves && running)
            {
                breakLeft = breakTime;
            }
        }
    }

    /// <summary>
    /// Wave n: 5 + n/2 enemies, one a second in random rows, of the first 2 + n/3 kinds; every 10th
    /// wave a boss leads.
    /// </summary>
    waveSpecifier nextWave(int n)
    {
        int count = 5 + n / 2;
        int[] kinds = new int[count], times = new int[count], rows = new int[count];
        for (int i = 0; i < count; i++)
        {
            kinds[i] = Random.Range(0, Mathf.Min(2 + n / 3, enemyPrefabs.Length));
            times[i] = i;
            rows[i] = Random.Range(0, 5);
        }
        return new waveSpecifier(5, n, kinds, times, rows, n % 10 == 0);
    }

    /// <summary>
    /// An enemy of the wave's level in the row, on the right of the board. Health and attack grow
    /// by 15% of the kind's a level and are halved at difficulty 0, times 1.5 at 2, 3 at 5.
    /// </summary>
    void spawn(Enemy prefab, int row)
    {
        // At the depth shots fly at (bullet.move), so a shot arrives exactly where its target is.
        Enemy e = Instantiate(prefab, new Vector3(spawnX, -7 + 3.5f * row, -0.3f), Quaternion.identity);
        float mult = (1 + 0.15f * (wave.level - 1)) * (0.5f + 0.5f * difficulty);
        e.health *= mult;
        e.currentHealth = e.health;
        e.attack *= mult;
        e.row = row;
        e.wave = waveNumber;
        gm.enemiesList.Add(e);
        gm.onEnemySpawn(e);
    }
}
