/*
 * Level tests for attacks and the enemy: a shuriken and a sword slash hurt, kill or smash things
 * and then disappear after a set number of steps, and the enemy turns at walls, ledges and a hero
 * right behind it, and hurts a hero it sees.
 */
using UnityEngine;
using Xunit;

public class AttackTests
{
    static Enemy Enemy => Play.Get<Enemy>("Enemy");

    [Fact]
    public void NinjaThrowsAShurikenThatHurtsTheEnemyAndIsDestroyed()
    {
        Play.StartLevel();
        Play.AttackRight("Ninja", 68);
        Assert.NotNull(Play.Find("Shuriken(Clone)"));
        Play.Run(20);
        // One shuriken hit is expected to leave the enemy at health 1, and the shuriken must be
        // gone once it has hit.
        Assert.Equal(1, Enemy.health);
        Assert.Null(Play.Find("Shuriken(Clone)"));
    }

    [Fact]
    public void ShurikenFliesForOneAndAHalfSeconds()
    {
        Play.StartLevel();
        Play.AttackRight("Ninja", 20, 30);
        // Present after 73 steps and gone after 76, which brackets the shuriken's lifetime between
        // those two step counts.
        Play.Run(73);
        Assert.NotNull(Play.Find("Shuriken(Clone)"));
        Play.Run(3);
        Assert.Null(Play.Find("Shuriken(Clone)"));
    }

    [Fact]
    public void SamuraiSlashLivesAFifthOfASecondSmashesTheCrateAndKillsTheEnemy()
    {
        Play.StartLevel();
        // Switch first, so that the samurai, and not the ninja, takes the Attack input.
        Play.Run(1, "Switch");
        Play.Place("Samurai", 82, 1);
        Play.Run(10, "right");
        Play.Run(1, "Attack");
        Assert.NotNull(Play.Find("SwordSlash(Clone)"));
        Play.Run(4);
        // Within four steps of the attack, the slash has already destroyed the crate.
        Assert.Null(Play.Find("Crate"));
        Play.Run(8);
        Assert.Null(Play.Find("SwordSlash(Clone)"));

        // A second slash, with the enemy two units ahead, must destroy the enemy object outright,
        // not just lower its health.
        Play.Place("Enemy", 74, 1);
        Play.AttackRight("Samurai", 72);
        Play.Run(5);
        Assert.Null(Play.Find("Enemy"));
    }

    [Fact]
    public void EnemyWalksTurnsAtTheWallAndChargesAndHurtsAHeroInSight()
    {
        Play.StartLevel();
        // A yaw of 90 faces +x. After 60 steps the enemy faces 270 and is still between x 67 and
        // 79, so it has turned back at a wall.
        Assert.Equal(90, Enemy.transform.rotation.eulerAngles.y, 1);
        Play.Run(60);
        Assert.Equal(270, Enemy.transform.rotation.eulerAngles.y, 1);
        Assert.InRange(Enemy.transform.position.x, 67, 79);

        Play.Place("Ninja", 68, 1);
        Play.Place("Enemy", 72, 1);
        Play.Run(1);
        Assert.True(Enemy.inSights);
        Play.Run(20);
        // Twenty steps after the ninja is sighted, the hero's health is down from full to 99.
        Assert.Equal(99, Play.Get<ScreenGUI>("Main Camera").health);
    }

    [Fact]
    public void EnemyTurnsAtALedgeAndAtAHeroRightBehind()
    {
        Play.StartLevel();
        Play.Place("Enemy", 109, 1);
        Play.Run(1);
        // At x 109, one step is enough for the enemy to turn around at the ledge.
        Assert.Equal(270, Enemy.transform.rotation.eulerAngles.y, 1);

        Play.Place("Enemy", 72, 1);
        Play.Place("Ninja", 74.5f, 1);
        Play.Run(1);
        // The enemy at 72 faces 270 from the previous turn, so the ninja at 74.5 is right behind
        // it; one step later it faces 90.
        Assert.Equal(90, Enemy.transform.rotation.eulerAngles.y, 1);
    }
}
