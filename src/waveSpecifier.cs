/// <summary>
/// A wave, scripted (the tutorial's) or made by waveManager: enemy i of kind enemyKinds[i] comes
/// in at spawnTimes[i] seconds on row spawnRows[i]; the three arrays have one entry per enemy.
/// rows is the number of rows; level is the level the enemies' stats are scaled to (an ordinary
/// wave's is its number); a boss wave is led by a boss. The tutorial passes 5, 20 and false.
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
