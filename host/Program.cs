// The program that starts the game: reads one command a line from standard input (see README).
using System;
using UnityEngine;

static class Program
{
    static void Main(string[] args)
    {
        int at = Array.IndexOf(args, "--prefs");
        string prefs = at >= 0 && at + 1 < args.Length ? args[at + 1] : null;
        if (prefs != null) PlayerPrefs.Load(prefs);
        Game game = new Game();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (Console.IsInputRedirected && line.Trim().Length > 0) Console.WriteLine("> " + line.Trim());
            game.Run(line);
        }
        if (prefs != null) PlayerPrefs.Save(prefs);
    }
}
