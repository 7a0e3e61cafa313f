using System;
using UnityEngine;

/// <summary>Starts the host: dotnet run --project example -- [--prefs FILE] [SCENE] &lt; commands.txt</summary>
public static class Program
{
    public static void Main(string[] args)
    {
        string prefs = null, scene = "MainMun";
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--prefs" && i + 1 < args.Length) prefs = args[++i];
            else scene = args[i];
        }
        Host.Start(prefs, scene);
        string line;
        while (!Application.QuitRequested && (line = Console.ReadLine()) != null) Host.Command(line);
    }
}
