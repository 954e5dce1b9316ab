using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: plays the Unity player's part. Builds the scene, lets it load, prints the screen,
/// then runs the typed commands from standard input until quit or end of input. The game's log
/// and errors go to standard error.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Host.Log = s => Console.Error.WriteLine(s);
        scene.build(Path.Combine(AppContext.BaseDirectory, "StreamingAssets"));
        Host.Run(0.5f);
        Console.Write(commands.run("screen"));
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Console.Write(commands.run(line));
        }
    }
}
