using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A run of the game as the host does it: a fresh engine, a new data folder, the game's scenes,
/// scene 0 loaded; commands as a player gives them, and the game's log.
/// </summary>
public sealed class HostSession : IDisposable
{
    public readonly string DataPath;
    /// <summary>The path to the match's player, for get, hit and Position.</summary>
    public const string Player = "CharacterManager.PlayerMovement";

    public readonly List<string> Log = new List<string>();
    public readonly StringWriter Output = new StringWriter();
    private readonly Commands mCommands;

    public HostSession(string dataPath = null, int warmUpFrames = 30)
    {
        DataPath = dataPath ?? NewFolder();
        Directory.CreateDirectory(DataPath);
        EngineHost.Reset();
        ResetGameStatics();
        Facebook.Unity.FB.ResetLocal();
        Social.Active = null;
        EngineHost.PersistentDataPath = DataPath;
        EngineHost.InternetReachability = NetworkReachability.NotReachable;
        EngineHost.LogSink = Log.Add;
        WebConnection.ServerUrl = "http://127.0.0.1:9";
        mCommands = new Commands(Output);
        Scenes.RegisterAll();
        EngineHost.LoadScene(0);
        EngineHost.Frames(warmUpFrames);
    }

    /// <summary>
    /// A returning player (tutorial done, savedInts: more saved ints as ",\"Key\":value") with optional
    /// data files in the save folder (timeMissions: the time missions' JSON) presses a mode's button
    /// (Run to Goal), then Play in the character screen.
    /// </summary>
    public static HostSession Match(int gameTime = 0, int effortRate = 0, string savedInts = "", string mode = "RunToGoal", string timeMissions = null)
    {
        string dataPath = SaveFolder("\"Ints\":{\"FIRST_LOGIN \":1" + savedInts + "}");
        if (timeMissions != null)
            File.WriteAllText(Path.Combine(dataPath, "TimeMissions.json"), timeMissions);
        if (gameTime > 0)
            File.WriteAllText(Path.Combine(dataPath, "GameData.json"), "{ \"GameTimeRunToGoal\": " + gameTime + ", \"GameTimeCupMode\": 120 }");
        if (effortRate > 0)
        {
            string characters = Bundled("Characters.json");
            File.WriteAllText(Path.Combine(dataPath, "Characters.json"), characters.Replace("\"EffortRateRunToGoal\": 1,", "\"EffortRateRunToGoal\": " + effortRate + ","));
        }
        var s = new HostSession(dataPath, 60);
        s.Run("call MenuButtonEvents.Button" + mode, "frames 30", "call MenuButtonEvents.ButtonPlay", "frames 10");
        return s;
    }

    /// <summary>A new save folder whose PlayerPrefs hold the given members ("\"Ints\":{...}, ...").</summary>
    public static string SaveFolder(string prefs)
    {
        string dataPath = NewFolder();
        Directory.CreateDirectory(dataPath);
        File.WriteAllText(Path.Combine(dataPath, "PlayerPrefs.json"), "{" + prefs + "}");
        return dataPath;
    }

    private static string NewFolder()
    {
        return Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
    }

    /// <summary>A data file as the game bundles it.</summary>
    public static string Bundled(string name)
    {
        return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", name));
    }

    /// <summary>The game's static state as a new process has it (singletons, flags, static events).</summary>
    private static void ResetGameStatics()
    {
        foreach (Type type in typeof(WebConnection).Assembly.GetTypes())
        {
            if (type.IsGenericTypeDefinition)
                continue;
            foreach (var field in type.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
            {
                if (!field.IsInitOnly && !field.IsLiteral)
                    field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
            }
        }
    }

    /// <summary>Runs command lines; returns what they printed.</summary>
    public string Run(params string[] lines)
    {
        var start = Output.GetStringBuilder().Length;
        foreach (string line in lines)
            mCommands.Execute(line);
        return Output.ToString().Substring(start).Trim();
    }

    public string Get(string path)
    {
        return Commands.Format(mCommands.Get(path));
    }

    /// <summary>The object at a path, as `get` finds it.</summary>
    public object Value(string path)
    {
        return mCommands.Get(path);
    }

    /// <summary>Where the object at a path (a game object or a component) stands.</summary>
    public Vector3 Position(string path)
    {
        object target = Value(path);
        return (target as GameObject ?? ((Component)target).gameObject).transform.position;
    }

    public T Find<T>(int index = 0) where T : Component
    {
        return (T)EngineHost.FindAll(typeof(T), true)[index];
    }

    public void AssertNoExceptions()
    {
        Xunit.Assert.DoesNotContain(Log, l => l.Contains("Exception"));
        Xunit.Assert.DoesNotContain("Exception", Output.ToString());
    }

    /// <summary>A file server on loopback at a free port (its address in url): answer gives a path's body, null for not found.</summary>
    public static System.Net.HttpListener Serve(Func<string, byte[]> answer, out string url)
    {
        var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        probe.Start();
        url = "http://127.0.0.1:" + ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        var server = new System.Net.HttpListener();
        server.Prefixes.Add(url + "/");
        server.Start();
        System.Threading.ThreadPool.QueueUserWorkItem(_ =>
        {
            while (server.IsListening)
            {
                System.Net.HttpListenerContext context;
                try
                {
                    context = server.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                byte[] body = answer(context.Request.Url.AbsolutePath);
                if (body == null)
                    context.Response.StatusCode = 404;
                else
                    context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        });
        return server;
    }

    public void Dispose()
    {
        EngineHost.Reset();
    }
}
