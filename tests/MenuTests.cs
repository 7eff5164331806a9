using UnityEngine;
using Xunit;

public class MenuTests
{
    static MenuControl Menu => Play.Get<MenuControl>("Menu");

    static void Step(string key)
    {
        Play.Run(1, key);
        Play.Run(30);
    }

    [Fact]
    public void EnterOnFeedbackOpensTheDialogAndEnterAgainClosesIt()
    {
        Play.Load("Menu");
        Play.Run(1);
        Assert.Same(Play.Get<FeedbackGui>("Main Camera").skin, LumosFeedback.skin);
        Step("down");
        Step("down");
        Assert.Equal(2, Menu.currentMenuItem);

        Assert.Contains("Lumos feedback dialog opened", Play.Output(() => Play.Run(1, "return")));
        Assert.True(Menu.FeedbackOpen);
        Step("down");
        Assert.Equal(2, Menu.currentMenuItem);
        Assert.DoesNotContain("Lumos", Play.Output(() => Play.Run(1, "return")));
        Assert.False(Menu.FeedbackOpen);
        Step("down");
        Assert.Equal(3, Menu.currentMenuItem);
    }
}
