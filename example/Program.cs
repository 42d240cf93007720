// The start: loads the scene, then reads words from standard input and shows the view after each line.
using System;
using UnityEngine;

/// <summary>
/// Parses --seed, an integer that otherwise comes from Environment.TickCount, and --dev, which goes
/// to Scene.Load. Each space-separated word of an input line goes to Scene.Do and its log is
/// printed, then Scene.Show is printed once per line. Application.quitting sets a flag that stops
/// the words, the view and the read loop, and end of input also ends it.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        int seed = Environment.TickCount;
        bool dev = false;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--seed")
            {
                seed = int.Parse(args[++i]);
            }
            else if (args[i] == "--dev")
            {
                dev = true;
            }
        }

        bool quit = false;
        Application.quitting += () => quit = true;
        Scene.Load(seed, dev);
        Console.Write(Scene.Show());

        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                if (!quit)
                {
                    Console.Write(Scene.Do(word));
                }
            }
            if (!quit)
            {
                Console.Write(Scene.Show());
            }
        }
    }
}
