/*
 * Drives the Level1 exit by placing both heroes in it, then checks the signs, the printed Lumos
 * lines, the level-end GUI and the Ninja's control. The Samurai then steps out and back before
 * space loads Level2.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelEndTests
{
    /// <summary>
    /// Sign state is read as the name of its main texture.
    /// </summary>
    static string Picture(string sign) => Play.Find(sign).renderer.material.mainTexture.name;

    [Fact]
    public void BothHeroesInTheExitTurnTheSignsGreenEndTheLevelAndEnterLoadsTheNext()
    {
        Play.StartLevel();
        Assert.Equal("Ninja Red", Picture("Ninja Exit Sign"));
        Play.Place("Ninja", 99, 1);
        Play.Place("Samurai", 101, 1);
        string output = Play.Output(() => Play.Run(4));

        Assert.Equal("Ninja Green", Picture("Ninja Exit Sign"));
        Assert.Equal("Samurai Green", Picture("Samurai Exit Sign"));
        Assert.Single(output.Split('\n'), line => line.StartsWith("Lumos event: Completion Time"));
        Assert.Contains("Lumos event: Number of times switched 0", output);
        Assert.Contains(Host.Gui, g => g.background == "levelend");
        Assert.False(Play.Get<Ninja>("Ninja").controllable);

        Play.Place("Samurai", 90, 1);
        Play.Run(2);
        Assert.Equal("Samurai Red", Picture("Samurai Exit Sign"));
        Assert.Equal("Ninja Green", Picture("Ninja Exit Sign"));

        Play.Place("Samurai", 101, 1);
        // Re-entering after the level has ended must not print a second completion time.
        Assert.DoesNotContain("Completion Time", Play.Output(() => Play.Run(2)));
        Play.Run(1, "space");
        Assert.Equal("Level2", Application.loadedLevelName);
    }
}
