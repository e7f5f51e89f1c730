using System;
using System.IO;
using System.Linq;
using MyketPlugin;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds the example's game scene on a save file of its own and drives it with the
// example's commands; what the stand-in prints is kept in Log.
public abstract class GameTest : IDisposable
{
    readonly StringWriter log = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(log);
        Commands.Start(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt"));
    }

    public void Dispose()
    {
        MyketIAB.answerPaid = false;
        File.Delete(PlayerPrefs.path);
    }

    protected string Log => log.ToString();
    protected int Count(string line) => Log.Split('\n').Count(l => l.EndsWith(line));
    protected static void Do(params string[] lines)
    {
        foreach (string line in lines) Commands.Do(line);
    }
    protected static void Talk(string name) => Do("goto " + name, "press myClickAction");
    protected static void Restart() => Commands.Start(PlayerPrefs.path);
    protected static T Get<T>() where T : class => Scenes.Find<T>();
    protected static player P => Get<player>();
    protected static CaveSaveController Cave => Get<CaveSaveController>();
    protected static bool Shown(string name) => Engine.Objects.First(o => o.name == name).activeSelf;
    protected static string[] Saved() => File.ReadAllLines(PlayerPrefs.path).OrderBy(l => l).ToArray();
}
