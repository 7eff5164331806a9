/*
 * Checks that reaching a checkpoint sets it once, with its output line, flag and spawn marker, and
 * that passing a lower or equal checkpoint again does nothing.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class CheckpointTests
{
    [Fact]
    public void HeroReachingCheckpointOneSendsTheTimeSinceTheLevelStarted()
    {
        Play.EnterLevelFromMenu();
        var control = Play.Get<PlayerControl>("Main Camera");
        Play.Place("Ninja", 53, 1);
        string output = Play.Output(() => Play.Run(20, "right"));

        // The line is matched by its prefix, and its last space-separated word is parsed as a
        // number with the invariant culture.
        var line = output.Split('\n').Single(l => l.StartsWith("Lumos event: Player Reach Checkpoint 1 "));
        float sent = float.Parse(line.Split(' ').Last(), CultureInfo.InvariantCulture);
        Assert.Equal(1, control.checkpoint);
        // The sent time can be no larger than the real time since control.realStartTime, so it
        // counts from the level start.
        Assert.InRange(sent, 0.02f, Time.realtimeSinceStartup - control.realStartTime);
        Assert.True(Play.Get<checkpoint>("Checkpoint 1").check);
        Assert.False(Play.Find("Spawn 1").renderer.enabled);
    }

    [Fact]
    public void ALowerOrEqualCheckpointChangesNothing()
    {
        Play.StartLevel();
        Play.Place("Ninja", 56, 1);
        Play.Run(2);
        // The hero goes back to x 0 and returns to 56; neither move may produce any checkpoint
        // output.
        Play.Place("Ninja", 0, 1);
        string output = Play.Output(() => Play.Run(2));
        Play.Place("Ninja", 56, 1);
        output += Play.Output(() => Play.Run(2));
        Assert.Equal(1, Play.Get<PlayerControl>("Main Camera").checkpoint);
        Assert.DoesNotContain("Checkpoint", output);
    }
}
