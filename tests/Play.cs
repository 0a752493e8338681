using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a fresh engine with the example's scenes and plays through the example's
/// own commands.
/// </summary>
public abstract class Play
{
    protected Play() { Fresh(); }

    protected static void Fresh()
    {
        Engine.Reset();
        Scenes.Register();
        UnityEngine.Random.InitState(7);
    }

    /// <summary>A typed line and the frame after it, as the example runs them.</summary>
    protected static void Do(string line)
    {
        Program.Command(line);
        Engine.Frame();
    }

    protected static void Wait(float seconds) { Engine.Run(seconds); }

    /// <summary>Runs frames until the condition holds, for the given seconds at most.</summary>
    protected static void Until(Func<bool> done, float seconds)
    {
        for (int n = 0; !done() && n < seconds * 30; n++)
            Engine.Frame();
        Assert.True(done());
    }

    protected static GameObject Any(string name) { return Program.Any(name); }
    protected static bool Shown(string name) { return Any(name).activeInHierarchy; }
    protected static string Text(string name) { return Any(name).GetComponent<Text>().text; }
    protected static T Get<T>(string name) { return Any(name).GetComponent<T>(); }
    protected static string Scene { get { return SceneManager.GetActiveScene().name; } }

    protected static string Log(Action act)
    {
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        try { act(); }
        finally { Console.SetOut(console); }
        return log.ToString();
    }

    protected static void Menu()
    {
        SceneManager.LoadScene(0);
        Engine.Frame();
    }

    /// <summary>Plays the level from the menu, as a player picks it, with that level the highest open one unless progress says otherwise.</summary>
    protected static Game_Controller Level(int level, int mission = 1, string progress = null)
    {
        PlayerPrefs.SetString("unlockedMissions", progress ?? mission + "_" + level);
        Menu();
        Do("click GameController MissionClicked " + mission);
        Do("click LevelSelection LevelClicked " + level);
        Do("click LevelSelection startClicked");
        Engine.Frame();
        return Game_Controller.Instance;
    }

    protected static Enemy_Behaviour[] Guards()
    {
        return GameObject.FindGameObjectsWithTag("Enemy").Select(g => g.GetComponent<Enemy_Behaviour>()).ToArray();
    }

    /// <summary>Four punches kill a guard; it is gone 1.5 s later.</summary>
    protected static void KillFirstGuard()
    {
        for (int i = 0; i < 4; i++)
            Do("hit Enemy(Clone) mixamorig:RightHand");
        Wait(1.6f);
    }
}
