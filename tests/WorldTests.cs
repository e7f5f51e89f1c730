/*
 * Checks behaviour that runs without story input: face materials, the patrolling walker, the
 * waterfall and the tool door, and saving across a restart. The last test starts the example
 * project as a separate process, feeds it commands on standard input and matches the timestamped
 * lines it prints.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : GameTest
{
    [Fact]
    public void EveryTalkerBlinksWhileIdleAndMovesItsMouthWhileTalking()
    {
        // dynamic lets one loop read rend and material and call faceTalk on eight unrelated types.
        // A missing member fails only at run time.
        dynamic[] talkers = { Get<PatrolFacialNpc>(), Get<LookAtNpcController>(), Get<heshmat>(), Get<IqCharacter>(),
            Get<nader>(), Get<FreCharacter>(), Get<asgar>(), Get<gassab>() };
        foreach (bool talking in new[] { false, true })
        {
            List<Material>[] seen = talkers.Select(_ => new List<Material>()).ToArray();
            // Fifty steps of 0.05 s sample 2.5 s per phase. material[2] must appear in both phases
            // and material[1] only while talking. faceTalk at the end of the idle phase starts the
            // talking phase.
            for (int frame = 0; frame < 50; frame++)
            {
                Do("wait 0.05");
                for (int i = 0; i < talkers.Length; i++) seen[i].Add(talkers[i].rend.sharedMaterial);
            }
            for (int i = 0; i < talkers.Length; i++)
            {
                Assert.Contains(talkers[i].material[2], seen[i]);
                Assert.Equal(talking, seen[i].Contains(talkers[i].material[1]));
                talkers[i].faceTalk();
            }
        }
    }

    [Fact]
    public void WalkerHoldsTwelveSecondsAtWaypointsFourAndSix()
    {
        Do("wait 45");
        // Two 12 s holds: idle from 13.25 to 25.25 and from 31.10 to 43.10, ending at index 6.
        Assert.Contains("[13.25] Walker animates idle", Log);
        Assert.Contains("[25.25] Walker animates walk", Log);
        Assert.Contains("[31.10] Walker animates idle", Log);
        Assert.Contains("[43.10] Walker animates walk", Log);
        Assert.Equal(6, Get<ScriptedPatrol>().m_CurrentWaypointIndex);
    }

    [Fact]
    public void WaterfallFlickersAndTheToolDoorOpensOnce()
    {
        HashSet<(bool, bool)> states = new HashSet<(bool, bool)>();
        for (int frame = 0; frame < 4; frame++)
        {
            Do("wait 0.05");
            states.Add((Shown("abshar1"), Shown("abshar2")));
        }
        // Tuples sort false before true, so the set must hold exactly the two alternating states.
        Assert.Equal(new[] { (false, true), (true, false) }, states.OrderBy(s => s));
        Do("wait 70");
        Assert.Equal(1, Count("anim animates open"));
        Assert.False(Shown("dorAbzar"));
    }

    [Fact]
    public void SaveShowsItsPanelWritesEveryKeyAndOutlastsARestart()
    {
        Do("goto keyAnb", "press myClickAction");
        Assert.True(Shown("uiCave"));
        // One pickup triggers a save that writes 30 entries, and its panel hides again after about
        // 2 s.
        Assert.Equal(30, Saved().Length);
        Do("wait 2.05");
        Assert.False(Shown("uiCave"));
        Restart();
        Assert.False(Shown("ico4"));
        Do("press btnStartGame", "wait 1.6");
        Assert.True(Shown("ico4"));
    }

    [Fact]
    public void ExampleRunsAGameFromTypedCommands()
    {
        string root = Directory.GetParent(typeof(WorldTests).Assembly.Location).FullName;
        while (!File.Exists(Path.Combine(root, "game.slnx"))) root = Directory.GetParent(root).FullName;
        string folder = Directory.CreateTempSubdirectory().FullName;
        // --no-build needs the example built beforehand. It runs in a fresh temp folder that is
        // deleted at the end.
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "run --no-build --project " + Path.Combine(root, "example"))
        {
            WorkingDirectory = folder,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        using Process run = Process.Start(start);
        run.StandardInput.Write("press btnStartGame\nwait 2\ngoto Nagi\nhello\npress myClickAction\nwait 30\n");
        // Closing input ends the command stream. Reading all output before WaitForExit keeps the
        // child from blocking on a full pipe.
        run.StandardInput.Close();
        string output = run.StandardOutput.ReadToEnd();
        run.WaitForExit();
        Assert.Contains("[0.00] load scene 0", output);
        Assert.Contains("unknown command: hello", output);
        Assert.Contains("[2.15] show camNagi", output);
        Assert.Contains("[30.45] hide camNagi", output);
        Directory.Delete(folder, true);
    }
}
