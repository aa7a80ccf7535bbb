// Starts the game: loads the splash scene, then runs one command a line from standard input.
using System;
using UnityStandIn;

public static class Program
{
    public static void Main(string[] args)
    {
        Host.Start(args.Length > 0 ? args[0] : "playerprefs.txt", Environment.TickCount);
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            Host.Run(line);
        Engine.Flush();
    }
}
