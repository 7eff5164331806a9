using System;
using System.IO;
using UnityEngine;

/// <summary>Loads the example's scenes and plays them as a user would type.</summary>
static class Play
{
    static bool registered;

    public static void Load(string level)
    {
        if (!registered) Scenes.Register();
        registered = true;
        Time.timeScale = 1;
        Host.QuitRequested = false;
        Application.LoadLevel(level);
    }

    /// <summary>Level1 with its first two frames run.</summary>
    public static void StartLevel()
    {
        Load("Level1");
        Run(2);
    }

    /// <summary>Puts the hero there, turns it right and attacks.</summary>
    public static void AttackRight(string hero, float x, float y = 1)
    {
        Place(hero, x, y);
        Run(1, "right");
        Run(1, "Attack");
    }

    /// <summary>Menu, Play, Level 1, then the level's first frame.</summary>
    public static void EnterLevelFromMenu()
    {
        Load("Menu");
        Run(1, "return");
        Run(30);
        Run(1, "return");
        Run(1);
    }

    public static void Run(int frames, params string[] words) => Program.Run(frames, words);

    public static GameObject Find(string name) => GameObject.Find(name);

    public static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    public static void Place(string name, float x, float y)
    {
        var t = Find(name).transform;
        t.position = new Vector3(x, y, t.position.z);
    }

    /// <summary>What the run printed to standard output (the Lumos lines).</summary>
    public static string Output(Action run)
    {
        var old = Console.Out;
        var text = new StringWriter();
        Console.SetOut(text);
        try { run(); } finally { Console.SetOut(old); }
        return text.ToString();
    }
}
