// Tests of the round's jobs, through the example's GameScene, commands and frames.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static MenuTests;

/// <summary>
/// Each test joins two players through the menu and plays in the resulting GameScene; Tank,
/// HealthSlider, Bullets and Score read state back from Engine.Objects and the scene.
/// </summary>
public class RoundTests
{
    /// <summary>Red on WSAD is player 0, Yellow on the arrows player 1.</summary>
    static void Round(params string[] commands)
    {
        Menu("click Play", "wait 0.5", "click WSAD", "click Arrows", "click Start", "wait 0.1");
        Run(commands);
    }

    /// <summary>
    /// Every tank clone shares one name, so the player is picked by Health.PlayerID; First throws
    /// once that tank is destroyed.
    /// </summary>
    static GameObject Tank(int id) => Engine.Objects.First(o => o.name == "Tank(Clone)" && o.GetComponent<Health>().PlayerID == id);
    static Slider HealthSlider(int id) => Tank(id).transform.Find("HealthBar").Find("HealthSlider").GetComponent<Slider>();
    static List<GameObject> Bullets() => Engine.Objects.Where(o => o.name == "Bullet(Clone)").ToList();
    static string Score() => GameObject.Find("Score").GetComponent<Text>().text;

    [Fact]
    public void RoundStartLaysTheMapSpawnsTheTanksAndShowsTheScore()
    {
        Round();

        Assert.Equal(new Color(1, 1, 0, 1), Tank(1).GetComponent<SpriteRenderer>().material.color);
        Assert.Equal(new Color(1, 0, 0, 1), Tank(0).GetComponent<SpriteRenderer>().material.color);
        // Index 4 is the fire key, as Q is for WSAD.
        Assert.Equal(KeyCode.Period, Tank(1).GetComponent<PlayerController>().Controls[4]);
        // With the GridSize of 10 from Menu, 40 border pieces are expected, and the camera's
        // centre and size are each half the grid.
        Assert.Equal(40, GameObject.Find("Border").transform.childCount);
        Assert.InRange(GameObject.Find("Map").transform.childCount, 1, 80);
        var camera = GameObject.Find("Camera");
        Assert.Equal((new Vector3(5, 5, -10), 5f), (camera.transform.position, camera.GetComponent<Camera>().orthographicSize));
        Assert.Equal("Red:0 Yellow:0 ", Score());
    }

    [Fact]
    public void HeldKeysTurnAndDriveTheTankUpToItsSpeed()
    {
        Round();
        var tank = Tank(0).transform;
        Vector3 start = tank.position;
        // Turning alone leaves the position unchanged while the facing swings left.
        Run("hold A", "wait 0.3", "release A", "wait 1");
        Assert.True(tank.up.x < -0.2f);
        Assert.Equal(start, tank.position);

        Run("hold W", "wait 3");
        Vector3 moved = tank.position - start;
        // The displacement's projection onto the facing must be within 1% of its length, so the
        // tank drove straight ahead.
        Assert.True(moved.x * tank.up.x + moved.y * tank.up.y > 0.99f * new Vector2(moved.x, moved.y).magnitude);
        Assert.InRange(tank.GetComponent<Rigidbody2D>().velocity.magnitude, 2, 3);
        Assert.True(tank.Find("Trail").GetComponent<ParticleSystem>().isPlaying);
        // Switching from forward to reverse pauses the trail rather than stopping it.
        Run("release W", "hold S", "wait 0.1");
        Assert.True(tank.Find("Trail").GetComponent<ParticleSystem>().isPaused);
        Run("release S");
    }

    [Fact]
    public void FireShootsOncePerReloadUpToMaxBulletsAndABulletEndsAfterItsLifetime()
    {
        // One bullet exists at 0.1 s and a second by 0.6 s, but held fire gives only three by 2.1
        // s, the cap.
        Round("hold Q", "wait 0.1");
        Assert.Single(Bullets());
        Run("wait 0.5");
        Assert.Equal(2, Bullets().Count);
        Run("wait 1.5");
        Assert.Equal(3, Bullets().Count);

        // After release, 2 s outlives every bullet; with none left, a new shot fires at once.
        Run("release Q", "wait 2");
        Assert.Empty(Bullets());
        Run("hold Q", "wait 0.1", "release Q");
        Assert.Single(Bullets());
    }

    [Fact]
    public void HitsDamageTheTankAndTheKillGivesTheSurvivorAPointInTheNextRound()
    {
        int round = GameData.RoundNo;
        // With Damage 55 from Menu, one hit takes the slider from 100 to 45.
        Round("hold Q", "wait 0.6", "release Q", "hit 1");
        Assert.Equal(45, HealthSlider(1).value);
        Assert.Equal(new Color(0.55f, 0.45f, 0, 1), Tank(1).transform.Find("HealthBar").Find("Fill").GetComponent<Image>().color);

        var tank = Tank(1);
        // A second hit takes health below zero; the tank is destroyed within 0.1 s and its
        // explosion takes its yellow.
        Run("hit 1", "wait 0.1");
        Assert.DoesNotContain(tank, Engine.Objects);
        Assert.Equal(new Color(1, 1, 0, 1), GameObject.Find("Explosion(Clone)").GetComponent<ParticleSystem>().colorOverLifetime.color.Evaluate(0));

        // Three seconds later the next round has begun with Red scored, and the music time has
        // advanced about 3 s, so the new round did not restart it.
        float music = GameObject.Find("Music").GetComponent<AudioSource>().time;
        Run("wait 3");
        Assert.Equal("Red:1 Yellow:0 ", Score());
        Assert.Equal(round + 1, GameData.RoundNo);
        Assert.InRange(GameObject.Find("Music").GetComponent<AudioSource>().time, music + 2.9f, music + 3.1f);
    }

    [Fact]
    public void NobodyScoresWhenTheLastTwoDieWithinTheWait()
    {
        // Tank 1 dies about a second before tank 0, inside the wait, so the round ends without a
        // point.
        Round("hold Q", "hold Period", "wait 0.6", "release Q", "release Period", "hit 1", "wait 1", "hit 1", "hit 0", "hit 0", "wait 3");

        Assert.Equal("Red:0 Yellow:0 ", Score());
    }

    [Fact]
    public void ShieldKeepsDamageOffUntilItEnds()
    {
        Round();
        // The shield blocks the hit at about 0.6 s but not the one 0.5 s later.
        Tank(1).GetComponent<Health>().GiveShield(1);
        Run("hold Q", "wait 0.6", "release Q", "hit 1");
        Assert.Equal(100, HealthSlider(1).value);

        Run("wait 0.5", "hit 1");
        Assert.Equal(45, HealthSlider(1).value);
    }

    [Fact]
    public void HealingStopsAtTheMaximumAndANewMaximumKeepsTheFraction()
    {
        Round();
        var health = Tank(1).GetComponent<Health>();
        // Worked through: 100 - 30 = 70, healing 50 stops at 100 rather than 120, and 100 - 55 =
        // 45.
        health.takeDamage(30);
        health.takeHealth(50);
        health.takeDamage(55);
        Assert.Equal(45, HealthSlider(1).value);

        var bar = Tank(1).transform.Find("HealthBar").GetComponent<HealthBar>();
        // At 50 of 100 the bar is half full, so raising the maximum to 200 is expected to set the
        // value to 100.
        bar.SetHealth(50);
        bar.SetMaxhealth(200);
        Assert.Equal((100f, 200f), (HealthSlider(1).value, HealthSlider(1).maxValue));
    }
}
