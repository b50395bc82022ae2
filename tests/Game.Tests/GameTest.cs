using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the start's scenes on a fresh engine, with saved preferences of its own, and
/// reads the console that the scripts and the ads write to. No script may throw.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string prefs = Path.GetTempFileName();
    readonly TextWriter stdout = Console.Out;
    protected readonly StringWriter console = new StringWriter();
    readonly Commands game = new Commands();

    protected GameTest()
    {
        Engine.Reset();
        PlayerPrefs.FilePath = prefs;
        UnityEngine.Random.InitState(7);
        ResultManager.enemiesKilled = 0;
        Console.SetOut(console);
    }

    protected string Start(int scene = 1, bool mobile = false)
    {
        Scenes.Register(mobile);
        Engine.LoadScene(scene);
        return Do("run 1");
    }

    /// <summary>Starts the fight with the boss's attack loop stopped and the player on the ground.</summary>
    protected string StartQuiet()
    {
        Start();
        Boss_AI_Behaviour.Instance.CancelInvoke();
        return Do("run 30");
    }

    protected string Do(string command) => game.Do(command);
    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    protected static PlayerControl Player => PlayerControl.Instance;
    protected static Enemy Boss => Get<Enemy>("BossHealthManager");
    protected static Boss_AI_Behaviour Ai => Boss_AI_Behaviour.Instance;
    protected static string BossState => Get<Animator>("Main_Boss").CurrentState(0);

    /// <summary>The boss's low face attack hits the player, who has one health left.</summary>
    protected string Die()
    {
        Player.health = 1;
        Player.transform.position = new Vector3(0, -2.5f, 0);
        Ai.LowFaceAttackHitBox.SetActive(true);
        string screen = Do("run 2");
        Ai.LowFaceAttackHitBox.SetActive(false);
        return screen;
    }

    public void Dispose()
    {
        Console.SetOut(stdout);
        Engine.Reset();
        File.Delete(prefs);
        Assert.DoesNotContain("Exception", console.ToString());
    }
}
