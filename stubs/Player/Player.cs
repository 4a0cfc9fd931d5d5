// Stand-in for the host program (the Unity player): loads the first scene (a GameObject carrying GameMain),
// runs frames at the frame step, and reads typed commands from standard input between frames.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

public static class Player
{
    public const float FrameStep = 1f / 30f;

    // Menu prefabs whose root controller is not named "UI" + the prefab's name.
    private static readonly Dictionary<string, string> s_controllers = new Dictionary<string, string>
    {
    };

    private static readonly Stopwatch s_clock = Stopwatch.StartNew();
    private static double s_nextFrame;

    public static GameObject Boot()
    {
        PlayerLoop.Reset();
        Resources.placeholderBuilder = BuildPlaceholder;
        var scene = new GameObject("GameMain");
        scene.AddComponent<GameMain>();
        return scene;
    }

    // Instantiating a menu prefab gives its root controller, as the prefab would carry it.
    private static void BuildPlaceholder(string path, GameObject go)
    {
        if (!path.StartsWith("MenuPrefabs/")) return;
        string menu = path.Substring("MenuPrefabs/".Length);
        if (!s_controllers.TryGetValue(menu, out string controller)) controller = "UI" + menu;
        Type type = typeof(Player).Assembly.GetType(controller);
        if (type != null && typeof(Component).IsAssignableFrom(type)) go.AddComponent(type);
    }

    // Runs n frames, paced to the frame step in real time so that timers and the network agree.
    public static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            double now = s_clock.Elapsed.TotalSeconds;
            if (s_nextFrame > now) Thread.Sleep(TimeSpan.FromSeconds(s_nextFrame - now));
            s_nextFrame = Math.Max(now, s_nextFrame) + FrameStep;
            PlayerLoop.Step(FrameStep);
        }
    }

    // Runs one typed command and gives what it prints.
    public static string Run(string line)
    {
        string[] parts = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return "";
        string arg = parts.Length > 1 ? parts[1] : "";
        switch (parts[0])
        {
            case "frames":
                Frames(int.Parse(arg));
                return "";
            default:
                return "unknown command: " + parts[0];
        }
    }

    public static int Main(string[] args)
    {
        Boot();
        var input = new BlockingCollection<string>();
        var reader = new Thread(() =>
        {
            string l;
            while ((l = Console.ReadLine()) != null) input.Add(l);
            input.CompleteAdding();
        });
        reader.IsBackground = true;
        reader.Start();
        while (true)
        {
            while (input.TryTake(out string line))
            {
                if (line.Trim() == "quit") return 0;
                Console.WriteLine("> " + line);
                string output = Run(line);
                if (output.Length > 0) Console.WriteLine(output);
            }
            if (input.IsCompleted) return 0;
            Frames(1);
        }
    }
}
