/*
 * HUD tests check the drawn health bar, its label and the follow or wait icons, health and power
 * regeneration with clamping, and that only the controlled hero is hurt, once per cooldown, with a
 * fading flash.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HudTests
{
    static ScreenGUI Gui => Play.Get<ScreenGUI>("Main Camera");

    [Fact]
    public void HealthBarLabelAndIconsAreDrawn()
    {
        Play.StartLevel();
        Gui.health = 50;
        Play.Run(1);
        var bar = Host.Gui.Single(g => g.background == "red");
        // At health 50, the single red box is drawn 80 wide, and its label reads 50.
        Assert.Equal(80, bar.rect.width);
        Assert.Contains(Host.Gui, g => g.kind == "Label" && g.text == "50");
        Assert.Contains(Host.Gui, g => g.background == "pause");
        Assert.Contains(Host.Gui, g => g.background == "following");
        Play.Run(1, "Wait");
        // After Wait, the waiting icon replaces the following one.
        Assert.Contains(Host.Gui, g => g.background == "waiting");
        Assert.DoesNotContain(Host.Gui, g => g.background == "following");
    }

    [Fact]
    public void HealthAndPowerRegenerateCarryingTheRemainderAndStayClamped()
    {
        Play.StartLevel();
        Gui.health = 50;
        Gui.broPower = 50;
        Play.Run(50);
        // After 50 steps health has gained 1 and power 10; 250 more steps leave power capped at
        // 100.
        Assert.Equal(51, Gui.health);
        Assert.Equal(60, Gui.broPower);
        Play.Run(250);
        Assert.Equal(100, Gui.broPower);
        Gui.health = 2;
        // Losing 4 health from 2 stops at 0 instead of going negative.
        Gui.alterHealth(-4);
        Assert.Equal(0, Gui.health);
    }

    [Fact]
    public void ControlledHeroIsHurtOncePerCooldownWithAFadingFlashAndTheFollowerNever()
    {
        Play.StartLevel();
        Play.Place("Ninja", 60, 1);
        Play.Place("Samurai", 60, 1);
        Play.Run(1);
        var flash = Play.Find("Flash").renderer.material;
        // Both heroes at x 60 lose 4 health at once, and the flash alpha starts between 0.45 and
        // 0.5.
        Assert.Equal(96, Gui.health);
        Assert.InRange(flash.color.a, 0.45f, 0.5f);
        Play.Run(70);
        // After 70 more steps health has regained 1 with no new hit and the flash has faded; 10
        // steps later the cooldown has run out and a hit brings health to 93.
        Assert.Equal(97, Gui.health);
        Assert.True(flash.color.a < 0.05f);
        Play.Run(10);
        Assert.Equal(93, Gui.health);

        Play.Run(1, "Wait");
        Play.Place("Ninja", 20, 1);
        Play.Run(80);
        Assert.InRange(Play.Find("Samurai").transform.position.x, 59, 61);
        // With the waiting samurai left at 60 and the ninja moved away, health only rises, so the
        // follower on the hazard is never hurt.
        Assert.True(Gui.health > 93);
    }
}
