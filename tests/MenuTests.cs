// Tests of the main menu's jobs, through the example's scenes, commands and frames.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test starts through Menu, which resets the shared GameData and loads MainMenu before
/// running its commands.
/// </summary>
public class MenuTests
{
    /// <summary>A fresh start of the game at the main menu, then the commands.</summary>
    public static void Menu(params string[] commands)
    {
        // GameData is static, so these resets stop one test's choices leaking into the next; that
        // works because SaveTests turns off parallel test runs.
        GameData.Players = 0;
        GameData.GridSize = 10;
        GameData.Damage = 55;
        GameData.Mode = GameData.GameMode.Skirmish;
        Host.Load("MainMenu");
        Run(commands);
    }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Command(command);
        }
    }

    /// <summary>
    /// Collects the text of every live AlertText in Engine.Objects order, so an alert still on
    /// screen and a later one both appear.
    /// </summary>
    static List<string> Alerts() => Engine.Objects.Where(o => o.name == "AlertText").Select(o => o.GetComponent<Text>().text).ToList();

    [Fact]
    public void JoinShowsTheTabHidesTheButtonAndTakesTheLayout()
    {
        Menu("click Play", "wait 0.5", "click IKJL");

        Assert.NotNull(GameObject.Find("IKJLTab"));
        Assert.Null(GameObject.Find("IKJL"));
        Assert.Equal(1, GameData.Players);
        // The first player to join is expected in jointabs[1], not at index 0.
        Assert.Equal("IKJL", GameObject.Find("Canvas").GetComponent<MainMenuController>().jointabs[1].conts);
    }

    [Fact]
    public void StartIsRefusedWithOnePlayerAndWithAnUnplayableMode()
    {
        // WSAD alone is one player, so Start alerts; after Settings sets mode 2, Start with two
        // players alerts only about the mode.
        Menu("click Play", "wait 0.5", "click WSAD", "click Start", "click FCXV", "click ReturnButton", "wait 0.5");
        Run("click Settings", "wait 0.5", "set GameMode 2", "click ReturnButton", "wait 0.5", "click Play", "wait 0.5", "click Start", "wait 0.1");

        Assert.Equal(new[] { "Need more players.", "Sorry, Game mode unavailable. Please choose another" }, Alerts());
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void StartLoadsTheRoundWithScoresInTabOrder()
    {
        // Arrows joins first, yet WSAD's Red is expected at index 0; dropdown value 7 gives Cyan,
        // and the wait lets the queued GameScene load.
        Menu("click Play", "wait 0.5", "click Arrows", "click WSAD", "set ArrowsColor 7", "click Start", "wait 0.1");

        Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
        Assert.Equal(("Red", KeyCode.A), (GameData.Scores[0].Color, GameData.Scores[0].InputKeys[0]));
        Assert.Equal(("Cyan", KeyCode.LeftArrow), (GameData.Scores[1].Color, GameData.Scores[1].InputKeys[0]));
    }

    [Fact]
    public void ModeMapSizeAndDamageReachGameData()
    {
        // MapSize 12.7 reaches GridSize as 12, dropping the fraction, while Damage keeps its float
        // value.
        Menu("click Settings", "wait 0.5", "set GameMode 3", "set MapSize 12.7", "set Damage 30");
        Assert.Equal((GameData.GameMode.Chase, 12, 30f), (GameData.Mode, GameData.GridSize, GameData.Damage));

        // 9 is no GameMode value, so Mode falls back to Skirmish and one alert is raised.
        Run("set GameMode 9");
        Assert.Equal(GameData.GameMode.Skirmish, GameData.Mode);
        Assert.Equal(new[] { "Game Mode error, unrecognised game mode entered." }, Alerts());
    }

    [Fact]
    public void TabOpensItsPanelAndReturnBringsTheParentBack()
    {
        Menu("click Credits", "wait 0.5");
        Assert.Null(GameObject.Find("MainPanel"));
        Assert.Equal(1, GameObject.Find("CreditsPanel").transform.localScale.x);

        Run("click ReturnButton", "wait 0.5");
        Assert.Null(GameObject.Find("CreditsPanel"));
        Assert.Equal(1, GameObject.Find("MainPanel").transform.localScale.y);
    }

    [Fact]
    public void SoundPanelTogglesAndItsSlidersSetTheVolumes()
    {
        // The raw slider values, 70 and 20, go unchanged to both the audio sources and GameData;
        // this panel needs no wait.
        Menu("click SoundButton", "set Volume 70", "set FX 20");

        Assert.Equal((70f, 70f), (GameObject.Find("Music").GetComponent<AudioSource>().volume, GameData.Volume));
        Assert.Equal((20f, 20f), (GameObject.Find("ClickSound").GetComponent<AudioSource>().volume, GameData.FXVolume));
        Run("click SoundButton");
        Assert.Null(GameObject.Find("SoundPanel"));
    }

    [Fact]
    public void SlideshowStepsAndAlertsAtBothEnds()
    {
        // Previous on the first slide only alerts; two Next steps reach Slide3, and one more Next
        // alerts that no slides remain.
        Menu("click HowToPlay", "wait 0.5", "click Previous", "click Next", "click Next");
        Assert.NotNull(GameObject.Find("Slide3"));
        Assert.Null(GameObject.Find("Slide1"));

        Run("click Next");
        Assert.Equal(new[] { "No previous slides.", "No more slides." }, Alerts());
    }

    [Fact]
    public void AlertSlidesInWaitsFadesAndIsGone()
    {
        // Start with no players raises an alert, which at 0.2 s is still sliding in with y between
        // -30 and -1.
        Menu("click Play", "wait 0.5", "click Start", "wait 0.2");
        var alert = GameObject.Find("Alert(Clone)");
        Assert.InRange(alert.transform.position.y, -30, -1);

        // After 4 s more it rests at y -31, fully opaque; a second later it is part-faded, and 1.5
        // s after that it is destroyed.
        Run("wait 4");
        Assert.Equal((-31f, 1f), (alert.transform.position.y, alert.GetComponent<Image>().color.a));
        Run("wait 1");
        Assert.InRange(alert.GetComponent<Image>().color.a, 0.01f, 0.99f);
        Run("wait 1.5");
        Assert.DoesNotContain(alert, Engine.Objects);
    }

    [Fact]
    public void ScrollsAddCopiesAndDropThePassedOnes()
    {
        Menu();
        // The banner scrolls from menu start, and the Credits click that ends the first pass
        // starts the credits scroll; after 9 s each first copy is gone and a new one exists.
        foreach (string copy in new[] { "BannerText(Clone)", "CreditsScrollText(Clone)" })
        {
            var first = GameObject.Find(copy);
            var before = Engine.Objects.Where(o => o.name == copy).ToList();
            Run("wait 9");
            Assert.DoesNotContain(first, Engine.Objects);
            Assert.NotEmpty(Engine.Objects.Where(o => o.name == copy).Except(before));
            Run("click Credits", "wait 0.5");
        }
    }

    [Fact]
    public void CameraColourFollowsTheGradient()
    {
        Menu("wait 0.1");

        // Compared to three decimals, as the colour comes from float arithmetic over the frames of
        // the wait.
        Assert.Equal(0.2f * 0.48f, GameObject.Find("Camera").GetComponent<Camera>().backgroundColor.r, 3);
    }

    [Fact]
    public void QuitStopsTheHost()
    {
        // Host.quit is static, so it is cleared first; an earlier quit could otherwise make this
        // pass.
        Host.quit = false;
        Menu("click Quit");

        Assert.True(Host.quit);
    }
}
