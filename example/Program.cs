// The host's part: starts the game at the splash scene, then carries out one command a line from
// standard input and prints what the screen shows after each, until the input ends or the game quits.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Host.Start("Splash");
        Console.Write(Host.Show());
        string line;
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0)
            {
                continue;
            }
            string answer = Host.Run(line);
            if (answer != null)
            {
                Console.WriteLine(answer);
            }
            Console.Write(Host.Show());
        }
    }
}
