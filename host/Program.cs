using System;
using UnityEngine;

/// <summary>
/// The start: plays the Unity player's part. Registers the game's scenes, loads scene 0 and runs the
/// commands read from standard input, one a line.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--data":
                    EngineHost.PersistentDataPath = System.IO.Path.GetFullPath(args[i + 1]);
                    break;
                case "--server":
                    EngineHost.InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
                    WebConnection.ServerUrl = args[i + 1].TrimEnd('/');
                    break;
                default:
                    Console.Error.WriteLine("usage: Host [--data DIR] [--server URL]");
                    return 2;
            }
        }

        Scenes.RegisterAll();
        EngineHost.LoadScene(0);

        var commands = new Commands(Console.Out) { RealTime = EngineHost.InternetReachability != NetworkReachability.NotReachable };
        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            commands.Execute(line);
        }
        return 0;
    }
}
