/// <summary>
/// A scripted wave (the tutorial's): enemy i of kind enemyKinds[i] comes in at spawnTimes[i] on
/// row spawnRows[i]; the three arrays have one entry per enemy. The tutorial always passes 5, 20
/// and false for the other values.
/// </summary>
public class waveSpecifier
{
    public int rows;
    public int level;
    public int[] enemyKinds;
    public int[] spawnTimes;
    public int[] spawnRows;
    public bool isBossWave;

    public waveSpecifier(int rows, int level, int[] enemyKinds, int[] spawnTimes, int[] spawnRows, bool isBossWave)
    {
        this.rows = rows;
        this.level = level;
        this.enemyKinds = enemyKinds;
        this.spawnTimes = spawnTimes;
        this.spawnRows = spawnRows;
        this.isBossWave = isBossWave;
    }
}
