using System;
using System.IO;

// Starts the game at the Splash scene and plays the commands read from standard input (or from the
// file named as the first argument), one a line; see Play for the command list.
public static class Program {
    public static void Main(string[] args) {
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        Play.Start();
        Console.Write(Play.Run("show"));
        string line;
        while ((line = input.ReadLine()) != null && !UnityEngine.Host.QuitRequested) {
            if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            Console.Write(Play.Run(line));
        }
        // The end of input closes the game as closing the app does: OnApplicationQuit runs and PlayerPrefs are saved.
        if (!UnityEngine.Host.QuitRequested) UnityEngine.Application.Quit();
    }
}
