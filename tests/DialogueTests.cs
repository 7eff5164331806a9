/*
 * Checks that dialogue zones show their texts one after another and only once, that a zone reached
 * again stays silent, and that one zone reacts only to the samurai.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DialogueTests
{
    /// <summary>
    /// True when any drawn GUI entry in Host.Gui has exactly this text.
    /// </summary>
    static bool Shows(string text) => Host.Gui.Any(g => g.text == text);

    [Fact]
    public void ZonesShowTheirTextsInTurnOnceAndAStartedOneRemovesOneAlreadyRun()
    {
        Play.StartLevel();
        Play.Place("Ninja", 6, 1);
        Play.Run(2);
        Assert.True(Shows("Left and right run, up jumps."));
        // Pressing return dismisses the first text; one more step confirms it is no longer drawn.
        Play.Run(1, "return");
        Play.Run(1);
        Assert.False(Shows("Left and right run, up jumps."));
        Play.Run(25);
        Assert.True(Shows("Switch changes hero, Wait makes the other stay."));
        Play.Run(500);
        Assert.False(Shows("Switch changes hero, Wait makes the other stay."));
        Play.Place("Ninja", 2, 1);
        Play.Run(2);
        // Coming back into the first zone after leaving it must not bring its text back.
        Play.Place("Ninja", 6, 1);
        Play.Run(2);
        Assert.False(Shows("Left and right run, up jumps."));

        Play.Place("Ninja", 10, 1);
        Play.Run(2);
        Assert.True(Shows("The ninja clings to walls; the samurai carries boxes."));
        Play.Place("Ninja", 53, 1);
        Play.Run(2);
        // The ninja standing at x 53 shows nothing; the same spot shows the guard text only once
        // the samurai is controlled and placed there.
        Assert.False(Shows("Past the spikes waits a guard."));
        Play.Run(1, "Switch");
        Play.Place("Samurai", 53, 1);
        Play.Run(2);
        Assert.True(Shows("Past the spikes waits a guard."));
        // After this last zone, no object named Dialogue is left in the scene.
        Assert.Null(Play.Find("Dialogue"));
    }
}
