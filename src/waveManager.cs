using UnityEngine;

/// <summary>
/// Sends the waves of enemies; it sits on the "gameManager" object beside gameManager and drives
/// its startOfWave, endOfWave, onEnemySpawn and onTakeDown.
/// </summary>
public class waveManager : MonoBehaviour
{
    /// <summary>
    /// The current wave of the running game; rewards and score scale with it.
    /// </summary>
    public static int waveNumber = 0;

    /// <summary>
    /// The difficulty of the running game, as given to gameStart.
    /// </summary>
    public int difficulty = 1;
    /// <summary>
    /// autoWaves is false only for the tutorial run, whose waves the tutorial starts itself.
    /// </summary>
    public bool autoWaves = true;

    public void gameStart(int difficulty, bool autoWaves)
    {
        this.difficulty = difficulty;
        this.autoWaves = autoWaves;
    }

    public void gameEnd()
    {

    }

    /// <summary>
    /// Starts a wave as specified, or the next ordinary wave when specifier is null.
    /// </summary>
    public void waveStart(waveSpecifier specifier)
    {

    }
}
