using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Game.Boot();
        Console.WriteLine("Ready. Commands: click, clicktext, drag, key, slider, wait, show, grid, quit.");
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            // Echoes piped commands so a recorded session reads like a typed one.
            if (Console.IsInputRedirected)
            {
                Console.WriteLine("> " + line);
            }
            Game.Execute(line, Console.Out);
        }
    }
}
