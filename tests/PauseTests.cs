/*
 * Checks the pause board: its twelve-frame slide in and out, the time scale, and repeated Pause
 * presses during a slide. It also covers the controls pane, Restart, and Quit to the menu.
 */
using UnityEngine;
using Xunit;

public class PauseTests
{
    static OptionsControl Options => Play.Get<OptionsControl>("Pause Menu");

    /// <summary>
    /// Presses Pause, then waits the twelve frames the board takes to arrive.
    /// </summary>
    static void Pause()
    {
        Play.Run(1, "Pause");
        Play.Run(12);
    }

    [Fact]
    public void PauseSlidesTheBoardInOverTwelveFramesStopsTimeAndResumeStartsIt()
    {
        Play.StartLevel();
        Play.Run(1, "Pause");
        // Time stops on the pause frame itself, but the board is still disabled after eleven more
        // frames and enabled after the twelfth.
        Assert.Equal(0, Time.timeScale);
        Play.Run(11);
        Assert.False(Options.isEnabled);
        Play.Run(1);
        Assert.True(Options.isEnabled);
        // Once enabled, the board sits at the camera's height.
        Assert.Equal(Camera.mainCamera.transform.position.y, Options.transform.position.y);
        Play.Run(1, "down");
        Assert.Equal(1, Options.currentMenuItem);
        Play.Run(1, "up");
        Assert.Equal(0, Options.currentMenuItem);

        Play.Run(1, "return");
        Play.Run(12);
        // Resume also takes twelve frames, then restores time scale 1 and clears the camera's
        // paused flag.
        Assert.False(Options.isEnabled);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Play.Get<PlayerControl>("Main Camera").gamePaused);

        // Pause again while the board slides in, then while it slides out: each is ignored.
        Play.Run(1, "Pause");
        Play.Run(5, "Pause");
        Play.Run(12);
        Assert.True(Options.isEnabled);
        // The first item is drawn forward at z -1.
        Assert.Equal(-1, Options.menuItems[0].transform.position.z);
        Play.Run(1, "return");
        Play.Run(5, "Pause");
        Play.Run(12);
        Assert.False(Options.isEnabled);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ControlsPaneRisesAndFallsRestartReloadsAndQuitLoadsTheMenu()
    {
        Play.StartLevel();
        Play.Run(1, "Switch");
        Pause();
        Play.Run(1, "down");
        Play.Run(1, "down");
        Play.Run(1, "return");
        Play.Run(12);
        Assert.True(Options.controlsOpen);
        Assert.Equal(Options.transform.position.y, Options.controlsPane.position.y);
        Play.Run(1, "down");
        Assert.Equal(2, Options.currentMenuItem);
        Play.Run(1, "return");
        Play.Run(13);
        Assert.False(Options.controlsOpen);
        // Controls is item 2. Its pane rises to the board's height, and after Back and 13 frames
        // it sits 12 units below the board.
        Assert.Equal(Options.transform.position.y - 12, Options.controlsPane.position.y);

        Play.Run(1, "up");
        // Restart prints its event and a switch count of 1, from the Switch pressed before
        // pausing. It then reloads Level1 with time scale 1.
        string restart = Play.Output(() => Play.Run(1, "return"));
        Assert.Contains("Lumos event: Player Restarted Level", restart);
        Assert.Contains("Lumos event: Number of times switched 1", restart);
        Assert.Contains("Loaded level Level1", restart);
        Assert.Equal(1, Time.timeScale);

        Play.Run(2);
        Pause();
        Play.Run(1, "down");
        Play.Run(1, "down");
        Play.Run(1, "down");
        // Quit is item 3; it prints its event and loads Menu.
        string quit = Play.Output(() => Play.Run(1, "return"));
        Assert.Contains("Lumos event: Player Quit to Menu", quit);
        Assert.Equal("Menu", Application.loadedLevelName);
    }
}
