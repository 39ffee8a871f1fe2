// Starts the game at the main menu and reads one command a line from standard input (see the README);
// after each it prints the screen. The optional argument names the file that keeps PlayerPrefs.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Host host = new Host(args.Length > 0 ? args[0] : "game.prefs");
        Console.Write(host.Screen());
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            Console.Write(host.Run(line));
        }
    }
}
