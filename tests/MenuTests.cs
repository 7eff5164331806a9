/*
 * Drives the main menu with held and single key presses and checks the selected item, the open
 * sub-panels and their positions. It also checks the level loaded, the quit request and the
 * feedback dialog's output.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    static MenuControl Menu => Play.Get<MenuControl>("Menu");

    /// <summary>
    /// Holds a key for one frame, then idles 30 frames before the next key.
    /// </summary>
    static void Step(string key)
    {
        Play.Run(1, key);
        Play.Run(30);
    }

    [Fact]
    public void ArrowsMoveOneStepPerKeyDelayAndEnterOnPlayOpensTheLevelsThatLoad()
    {
        Play.Load("Menu");
        // Held keys step once per delay rather than once per frame: 30 frames of down reach item
        // 2, 60 more reach 3, and 80 frames of up return to 0.
        Play.Run(30, "down");
        Assert.Equal(2, Menu.currentMenuItem);
        Play.Run(60, "down");
        Assert.Equal(3, Menu.currentMenuItem);
        Play.Run(80, "up");
        Assert.Equal(0, Menu.currentMenuItem);
        // The selected item is drawn forward at z -1, and the others stay at 0.
        Assert.Equal(-1, Play.Find("Play").transform.position.z, 3);
        Assert.Equal(0, Play.Find("Quit").transform.position.z, 3);

        Play.Run(1, "return");
        Assert.True(Menu.levelsOpen);
        Step("down");
        Assert.Equal(1, Menu.currentMenuLevel);
        // Selecting the second level moves its entry to x -11.
        Assert.Equal(-11, Play.Find("Level 2").transform.position.x, 3);
        Play.Run(1, "return");
        Assert.Equal("Level2", Application.loadedLevelName);
    }

    [Fact]
    public void CreditsBoardComesUpAndDownBackLeavesTheLevelsAndQuitEnds()
    {
        Play.Load("Menu");
        Step("down");
        Step("return");
        Assert.True(Menu.creditsOpen);
        Assert.Equal(0, Menu.aboutUsBoard.transform.position.y, 3);
        Step("return");
        Assert.False(Menu.creditsOpen);
        Assert.Equal(-15, Menu.aboutUsBoard.transform.position.y, 3);

        Step("up");
        Play.Run(1, "return");
        Step("down");
        Step("down");
        Step("down");
        // Three downs stop at level entry 2, and Enter there closes the levels list instead of
        // loading.
        Assert.Equal(2, Menu.currentMenuLevel);
        Play.Run(1, "return");
        Assert.False(Menu.levelsOpen);
        // From Play, three downs reach Quit, and Enter sets the host's quit request.
        Step("down");
        Step("down");
        Step("down");
        Play.Run(1, "return");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void EnterOnFeedbackOpensTheDialogAndEnterAgainClosesIt()
    {
        Play.Load("Menu");
        Play.Run(1);
        // After one frame, the camera's feedback GUI skin is the same object as
        // LumosFeedback.skin.
        Assert.Same(Play.Get<FeedbackGui>("Main Camera").skin, LumosFeedback.skin);
        Step("down");
        Step("down");
        Assert.Equal(2, Menu.currentMenuItem);

        Assert.Contains("Lumos feedback dialog opened", Play.Output(() => Play.Run(1, "return")));
        Assert.True(Menu.FeedbackOpen);
        // While the dialog is open, down leaves the item at 2. Enter closes it without printing,
        // and only after that does down move to 3.
        Step("down");
        Assert.Equal(2, Menu.currentMenuItem);
        Assert.DoesNotContain("Lumos", Play.Output(() => Play.Run(1, "return")));
        Assert.False(Menu.FeedbackOpen);
        Step("down");
        Assert.Equal(3, Menu.currentMenuItem);
    }
}
