// The one start: dotnet run --project example [scene]. Reads commands from standard input, one a line,
// until "quit" or the end of input, then quits the application.
using System;
using UnityEngine;

static class Program
{
    static void Main(string[] args)
    {
        Host.Start(args.Length > 0 ? args[0] : "HomeScene", "PlayerPrefs.txt");
        string line;
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null) Host.Do(line);
        Engine.Quit();
    }
}
