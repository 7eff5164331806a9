/*
 * Exercises Level1's mechanisms: a colour button, levers, an animated lever, a pressure button,
 * moving platforms, a fan and a carryable box. Each test starts the level, then moves heroes by
 * placing them or by attacking from a given x, and runs frames. It then checks colours, animation
 * clips, audio play counts and positions.
 */
using UnityEngine;
using Xunit;

public class MechanismTests
{
    static float X(string name) => Play.Find(name).transform.position.x;
    static float Y(string name) => Play.Find(name).transform.position.y;

    /// <summary>
    /// Places the hero, faces it right and attacks, then lets ten frames pass before the caller
    /// checks the result.
    /// </summary>
    static void AttackRightFrom(float x, string hero = "Ninja")
    {
        Play.AttackRight(hero, x);
        Play.Run(10);
    }

    [Fact]
    public void BodiesPressTheColourButtonAndALeverFlipsOnEachAttack()
    {
        Play.StartLevel();
        var button = Play.Find("Button");
        Play.Place("Ninja", 16, 1);
        Play.Run(2);
        Assert.Equal(Color.green, button.renderer.material.color);
        Assert.Equal(1, button.audio.plays);
        Play.Run(1, "Wait");
        Play.Place("Samurai", 16, 1);
        Play.Run(2);
        // The Samurai is also on the button now, so the Ninja leaving keeps it green and plays no
        // second sound.
        Play.Place("Ninja", 10, 1);
        Play.Run(2);
        Assert.Equal(Color.green, button.renderer.material.color);
        Assert.Equal(1, button.audio.plays);
        // When the last body leaves, the button turns red and its sound plays a second time, for
        // two plays in all.
        Play.Place("Samurai", 12, 1);
        Play.Run(2);
        Assert.Equal(Color.red, button.renderer.material.color);
        Assert.Equal(2, button.audio.plays);

        var lever = Play.Get<Button>("Fan Lever");
        AttackRightFrom(40);
        Assert.True(lever.leverOn);
        Assert.Equal(Color.green, lever.renderer.material.color);
        // A second attack turns the lever off, and its colour becomes (0, 0.5, 1, 1) rather than
        // red.
        AttackRightFrom(40);
        Assert.False(lever.leverOn);
        Assert.Equal(new Color(0, 0.5f, 1, 1), lever.renderer.material.color);
    }

    [Fact]
    public void AnimatedLeverAndButtonDrivePlatformsPipesAndClips()
    {
        Play.StartLevel();
        var lever = Play.Find("Lever");
        Assert.True(lever.animation.IsPlaying("Red"));
        // The lever plays its Red clip before the attack and On after it. Its first pipe turns
        // green and one sound plays.
        AttackRightFrom(26);
        Assert.True(lever.animation.IsPlaying("On"));
        Assert.Equal(Color.green, Play.Find("Lever Pipe 1").renderer.material.color);
        Assert.Equal(1, lever.audio.plays);
        // Thirty frames later the clip has moved on to Green, and the loop platform has left y 3.
        Play.Run(30);
        Assert.True(lever.animation.IsPlaying("Green"));
        Assert.NotEqual(3, Y("Loop Platform"));

        var pressure = Play.Find("Pressure Button");
        // With no one on the pressure button, the stopper platform sits at y 6.
        Play.Run(120);
        Assert.Equal(6, Y("Stopper Platform"), 3);
        Play.Place("Ninja", 36, 1);
        Play.Run(2);
        Assert.True(pressure.animation.IsPlaying("On"));
        Assert.Equal(Color.green, Play.Find("Pressure Button Pipe 2").renderer.material.color);
        // After 160 frames on the pressure button, the stopper has come down to y 3 and the clip
        // is Green.
        Play.Run(160);
        Assert.Equal(3, Y("Stopper Platform"), 3);
        Assert.True(pressure.animation.IsPlaying("Green"));
    }

    [Fact]
    public void OnePressLatchIgnoresLaterExitsAndTheSecondLeverIsSilent()
    {
        Play.StartLevel();
        var latch = Play.Get<ButtonAnimated1>("Pressure Button");
        // With the latch set before the press, moving the Ninja off at x 30 still leaves the
        // stopper at y 3 and plays the sound only once.
        latch.onePressOnly = true;
        Play.Place("Ninja", 36, 1);
        Play.Run(2);
        Play.Place("Ninja", 30, 1);
        Play.Run(160);
        Assert.Equal(3, Y("Stopper Platform"), 3);
        Assert.Equal(1, latch.audio.plays);

        latch.lever = true;
        latch.onePressOnly = false;
        Play.Run(1, "Switch");
        // Turned into a lever, the same component switches on from the Samurai's attack but plays
        // no further sound.
        AttackRightFrom(34, "Samurai");
        Assert.True(latch.leverOn);
        Assert.Equal(1, latch.audio.plays);
    }

    [Fact]
    public void PlatformMovesAtDistanceOverTimeCarriesTheNinjaAndReturnsInTheTimeLeft()
    {
        Play.StartLevel();
        Play.Run(1, "Wait");
        Play.Place("Samurai", 16, 1);
        Play.Place("Ninja", 20, 4.25f);
        Play.Run(100);
        // While the Samurai holds the button, the platform travels from x 20 to about 22 in 100
        // frames. The Ninja placed on it at y 4.25 ends at the same x.
        Assert.Equal(22, X("Platform"), 1);
        Assert.Equal(22, X("Ninja"), 1);
        Play.Place("Samurai", 10, 1);
        Play.Run(50);
        // After the Samurai leaves, 50 frames bring the platform to 21 and 50 more back to 20.
        Assert.Equal(21, X("Platform"), 1);
        Play.Run(50);
        Assert.Equal(20, X("Platform"), 3);
    }

    [Fact]
    public void LoopPlatformPingPongsAndOffHoldsIt()
    {
        Play.StartLevel();
        AttackRightFrom(26);
        Play.Run(90);
        // Ninety frames after switching on, the platform is between y 5 and 7, and 100 frames
        // later it is back between 3 and 5.
        Assert.InRange(Y("Loop Platform"), 5, 7);
        Play.Run(100);
        Assert.InRange(Y("Loop Platform"), 3, 5);
        AttackRightFrom(26);
        // Once switched off, the platform keeps its exact height across 20 frames.
        float held = Y("Loop Platform");
        Play.Run(20);
        Assert.Equal(held, Y("Loop Platform"));
    }

    [Fact]
    public void FanPushesTheNinjaUpWhileOnAndItsParticlesFollow()
    {
        Play.StartLevel();
        var particles = Play.Find("Fan Particles").particleEmitter;
        Assert.Equal(10, particles.maxEmission);
        AttackRightFrom(40);
        // Switching the fan on raises the particles' maxEmission from 10 to 15000, and switching
        // it off restores 10.
        Assert.Equal(15000, particles.maxEmission);
        Play.Place("Ninja", 45, 1);
        Play.Run(60);
        // While the fan is on, a Ninja placed at x 45 rises above y 2 within 60 frames.
        Assert.True(Y("Ninja") > 2);
        AttackRightFrom(40);
        Assert.Equal(10, particles.maxEmission);
        Play.Place("Ninja", 45, 1);
        Play.Run(30);
        // With the fan off, the Ninja stays at y 1.
        Assert.Equal(1, Y("Ninja"), 3);
    }

    [Fact]
    public void SamuraiLiftsTheBoxFromTheSideCarriesItAndDownDropsIt()
    {
        Play.StartLevel();
        Play.Run(1, "Switch");
        Play.Place("Samurai", 47, 1);
        // Walking right into the box from x 47 for 15 frames parents it to the Samurai, lifts it
        // to y 1.5 and sets its mass to 3.
        Play.Run(15, "right");
        var box = Play.Get<Box>("Box");
        Assert.Same(Play.Find("Samurai").transform, box.transform.parent);
        Assert.Equal(1.5f, Y("Box"), 3);
        Assert.Equal(3, box.rigidbody.mass);
        Play.Run(20, "left");
        // Walking left, the box keeps 1 unit to the Samurai's left.
        Assert.Equal(X("Samurai") - 1, X("Box"), 1);
        Play.Run(1, "down");
        Assert.Null(box.transform.parent);
        Play.Run(50);
        // Down unparents the box, and within 50 frames it falls to y 0.5.
        Assert.Equal(0.5f, Y("Box"), 2);
    }
}
