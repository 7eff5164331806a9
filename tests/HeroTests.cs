/*
 * Hero tests drive the level by named inputs over a number of steps: switching control with camera
 * and depth, respawning at a checkpoint, running, jumping, wall clinging and climbing for each
 * hero, following and waiting, the Special move and its power cost, and the animation clips.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HeroTests
{
    static Ninja Ninja => Play.Get<Ninja>("Ninja");
    static Samurai Samurai => Play.Get<Samurai>("Samurai");
    static PlayerControl Control => Play.Get<PlayerControl>("Main Camera");
    static ScreenGUI Gui => Play.Get<ScreenGUI>("Main Camera");

    [Fact]
    public void SwitchHandsControlToTheOtherHeroAndTheCameraFollowsIt()
    {
        // Load plus player1Control true starts control without StartLevel; after two steps the
        // camera x matches the ninja.
        Play.Load("Level1");
        Control.player1Control = true;
        Play.Run(2);
        Assert.Equal(Ninja.transform.position.x, Camera.mainCamera.transform.position.x);
        Play.Run(1, "Switch");
        Assert.True(Samurai.controllable);
        // The controlled hero is expected at depth z 1.5 and the other at 2.8, so they swap depths
        // on each switch.
        Assert.Equal(1.5f, Samurai.transform.position.z);
        Assert.Equal(2.8f, Ninja.transform.position.z);
        Assert.False(Play.Get<Animations>("Ninja Model").controllable);
        Assert.True(Play.Get<Animations>("Samurai Model").controllable);
        Assert.Equal(Samurai.transform.position.x, Camera.mainCamera.transform.position.x);
        Play.Run(1, "Wait");
        Assert.Equal(1, Control.numberOfSwitches);
        Assert.Equal(1, Control.numberOfWaits);
        Assert.True(Control.ninjaGround && Control.samuraiGround);

        // After Pause and 12 more steps the game is paused, and a Switch is then ignored, so the
        // count stays at 1.
        Play.Run(1, "Pause");
        Play.Run(12);
        Assert.True(Control.gamePaused);
        Play.Run(1, "Switch");
        Assert.Equal(1, Control.numberOfSwitches);
    }

    [Fact]
    public void AtHealthZeroBothHeroesRespawnAtTheCurrentCheckpoint()
    {
        Play.StartLevel();
        Play.Place("Ninja", 54, 1);
        Play.Run(20, "right");
        // The ninja ran from 54 past checkpoint 1, so zero health respawns the ninja at 58 and the
        // samurai at 54, refills health and power to 100, and counts one death.
        Gui.health = 0;
        Gui.broPower = 10;
        Play.Run(1);
        Assert.Equal(58, Ninja.transform.position.x, 3);
        Assert.Equal(54, Samurai.transform.position.x, 3);
        Assert.Equal(100, Gui.health);
        Assert.Equal(100, Gui.broPower);
        Assert.Equal(1, Control.timesDied);
    }

    [Fact]
    public void NinjaRunsJumpsClingsToTheWallClimbsItAndKicksOff()
    {
        Play.StartLevel();
        Play.Run(10, "right");
        Assert.Equal(4, Ninja.transform.position.x, 3);
        Play.Run(1, "up");
        Assert.False(Ninja.onGround);
        Assert.True(Ninja.rigidbody.velocity.y > 9);
        Play.Run(120);
        Assert.True(Ninja.onGround);
        Assert.Equal(1, Ninja.transform.position.y, 3);

        // At x -7 the ninja touches the left wall: rightWall becomes -1 and gravity is off while
        // it clings.
        Play.Run(70, "left");
        Assert.Equal(-7, Ninja.transform.position.x, 3);
        Assert.Equal(-1, Ninja.rightWall);
        Assert.False(Ninja.rigidbody.useGravity);
        // Holding up climbs the wall, above y 2.5, without leaving x -7.
        Play.Run(10, "up");
        Assert.True(Ninja.transform.position.y > 2.5f);
        Assert.Equal(-7, Ninja.transform.position.x, 3);
        // Right and up together kick off the wall: rightWall resets to 0 and the jump speed is
        // above 9.
        Play.Run(1, "right", "up");
        Assert.Equal(0, Ninja.rightWall);
        Assert.True(Ninja.rigidbody.velocity.y > 9);
    }

    [Fact]
    public void SamuraiRunsJumpsButNotIntoAWall()
    {
        Play.StartLevel();
        Play.Run(1, "Switch");
        Play.Run(40, "left");
        // The samurai also stops at x -7 against the wall with rightWall -1, but it is not
        // expected to cling; it simply runs back to -5.
        Assert.Equal(-7, Samurai.transform.position.x, 3);
        Assert.Equal(-1, Samurai.rightWall);
        Play.Run(10, "right");
        Assert.Equal(-5, Samurai.transform.position.x, 3);
        Play.Run(1, "up");
        Assert.False(Samurai.onGround);
        Assert.True(Samurai.rigidbody.velocity.y > 9);
    }

    [Fact]
    public void FollowerFollowsWhenMoreThanThreeAwayAndWaitMakesItStay()
    {
        Play.StartLevel();
        Play.Run(40, "right");
        float gap = Ninja.transform.position.x - Samurai.transform.position.x;
        // After 40 steps the following samurai stays 3 to 5 units behind and plays its run clip.
        Assert.InRange(gap, 3, 5);
        Assert.True(Play.Find("Samurai Model").animation.IsPlaying("run"));

        Play.Run(1, "Wait");
        Assert.True(Samurai.waiting);
        Assert.True(Gui.waiting);
        float stayed = Samurai.transform.position.x;
        Play.Run(30, "right");
        // Once Wait is pressed, the samurai keeps exactly the same x while the ninja runs on.
        Assert.Equal(stayed, Samurai.transform.position.x);
    }

    [Fact]
    public void SpecialSendsTheNinjaAboveTheSamuraiOrTheSamuraiSlashing()
    {
        Play.StartLevel();
        // Regeneration is off, so power changes only through Special.
        Gui.broPowerRegenPerSec = 0;
        Play.Run(1, "Switch");
        Vector3 before = Ninja.transform.position;
        Play.Run(1, "Special");
        Play.Run(6);
        // Six steps after the samurai's Special, the ninja is 3 units above the samurai and power
        // is 50; 30 steps later the ninja is back at its old x.
        Assert.Equal(Samurai.transform.position.y + 3, Ninja.transform.position.y, 3);
        Assert.Equal(50, Gui.broPower);
        Play.Run(30);
        Assert.Equal(before.x, Ninja.transform.position.x, 3);

        Play.Run(1, "Switch");
        Play.Run(1, "Special");
        Play.Run(70);
        // The ninja's Special leaves power at 26, and a later Special with only 26 left changes
        // nothing.
        Assert.Equal(26, Gui.broPower);
        Play.Run(1, "Switch");
        Play.Run(1, "Special");
        Play.Run(30);
        Assert.Equal(26, Gui.broPower);
    }

    [Fact]
    public void InputPlaysTheAttackJumpAndRunClipsAndTheWalkerWalks()
    {
        Play.StartLevel();
        var walker = Play.Find("Walker").animation;
        // The Walker plays Walk at speed 6. The stub's IsPlaying reports only the last clip given
        // to Play, so each check follows the latest input.
        Assert.True(walker.IsPlaying("Walk"));
        Assert.Equal(6, walker["Walk"].speed);
        var ninja = Play.Find("Ninja Model").animation;
        var samurai = Play.Find("Samurai Model").animation;
        Play.Run(1, "Attack");
        Assert.True(ninja.IsPlaying("attack"));
        Assert.False(samurai.IsPlaying("attack"));
        Play.Run(1, "up");
        Assert.True(ninja.IsPlaying("jump"));
        Play.Run(1, "right");
        Assert.True(ninja.IsPlaying("run"));
        Assert.Equal(22, ninja["run"].speed);
    }
}
