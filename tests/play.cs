using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the start does, on a copy of the shipped data, and types commands.
/// </summary>
public static class play
{
    /// <summary>
    /// A fresh scene on a fresh copy of StreamingAssets; save, when given, edits the fresh save
    /// first. PlayerPrefs stay in memory, so the tutorial is not done unless tutorialDone.
    /// </summary>
    public static void start(bool tutorialDone = false, Action<playerData> save = null)
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        foreach (string f in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "StreamingAssets")))
        {
            File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
        }
        if (save != null)
        {
            string file = Path.Combine(dir, "playerData.json");
            playerData data = JsonUtility.FromJson<playerData>(File.ReadAllText(file));
            save(data);
            File.WriteAllText(file, JsonUtility.ToJson(data));
        }
        Host.Log = null;
        Host.PlayerPrefsFile = null;
        scene.build(dir);
        if (tutorialDone)
        {
            PlayerPrefs.SetInt("tutorialState", 1000);
        }
        Host.Run(0.5f);
        commands.run("screen");
    }

    public static string type(string command)
    {
        return commands.run(command);
    }

    /// <summary>
    /// The screen line of the named object.
    /// </summary>
    public static string shown(string name)
    {
        foreach (string line in commands.screen())
        {
            if (line.StartsWith(name + ":") || line.StartsWith(name + " "))
            {
                return line;
            }
        }
        return null;
    }
}
