using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// A static constructor runs once for the type, so the scene builders are registered a single
    /// time, before any test loads a scene.
    /// </summary>
    static GameTests() => Scenes.Register();

    // Loads a scene as the game does, and runs its first frame.
    static void Start(int scene)
    {
        // Pause and game-over tests leave the static time scale at 0, which would freeze the next
        // test's Run if it were not reset here.
        Time.timeScale = 1;
        Engine.Load(scene);
        Engine.Run(1f / 60);
    }

    static string Printed(Action play)
    {
        // The old writer is restored in finally, so a failing action cannot leave later tests
        // printing into this StringWriter.
        var console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try { play(); }
        finally { Console.SetOut(console); }
        return printed.ToString();
    }

    /// <summary>
    /// Paths like "Archer(Clone)/Range" name a child under its parent, as the tests use them
    /// throughout.
    /// </summary>
    static GameObject Find(string path) => GameObject.Find(path);
    static string Text(string path) => Find(path).GetComponent<TextMeshProUGUI>().text;
    static float Value(string path) => Find(path).GetComponent<Slider>().value;
    /// <summary>
    /// Looked up on every use, so after a scene reload these point at the new objects and not at
    /// the ones that were destroyed.
    /// </summary>
    static UIGameHandler Hud => Find("HUD").GetComponent<UIGameHandler>();
    static Transform Ants => Find("EnemySpawner").transform;

    [Fact]
    public void PlayGoesThroughTheLoadingScreenToTheForestAndBack()
    {
        Start(0);
        Assert.Contains("clicked!", Printed(() => Engine.Press("Test")));
        Engine.Press("Play");
        Engine.Run(4f / 60);
        // After four more frames the load is partway, and the label shows the slider value to
        // whole numbers with a percent sign.
        Assert.InRange(Value("LoadingSlider"), 1, 99);
        Assert.Equal(Value("LoadingSlider").ToString("F0") + "%", Text("LoadingValue"));
        Engine.Run(0.2f);
        Assert.NotNull(Find("HUD"));
        Engine.Press("Pause");
        Engine.Press("Home");
        Engine.Run(0.2f);
        Assert.NotNull(Find("Menu"));
        Engine.Press("Exit");
        Assert.True(Application.quitting);
    }

    [Fact]
    public void SoundSettingsAreAppliedSavedAndReadAgain()
    {
        PlayerPrefs.DeleteAll();
        Start(0);
        Assert.Null(Find("SoundPanel"));
        // Loading the menu alone sets 60 frames a second with vsync off and the starting volumes 1
        // and 0.5.
        Assert.Equal((60, 0), (Application.targetFrameRate, QualitySettings.vSyncCount));
        Assert.Equal((1f, 0.5f), (AudioListener.volume, Find("Music").GetComponent<AudioSource>().volume));
        Engine.Press("Options");
        Assert.Equal((100f, 50f, 50f), (Value("Master"), Value("SoundPanel/Music"), Value("SFX")));
        // Sliders run 0 to 100 and volumes 0 to 1: Master at 40 gives AudioListener.volume 0.4,
        // Music at 20 gives 0.2 and SFX at 70 gives 0.7.
        Engine.Slide("Master", 40);
        Engine.Slide("SoundPanel/Music", 20);
        Engine.Slide("SFX", 70);
        Assert.Equal("40", Text("MasterValue"));
        Assert.Equal((0.4f, 0.2f, 0.7f), (AudioListener.volume, Find("Music").GetComponent<AudioSource>().volume, Find("ButtonsSFX").GetComponent<AudioSource>().volume));
        Engine.Press("Apply");
        Assert.Null(Find("SoundPanel"));
        // Reloading scene 0 shows that Apply saved the values, since the sliders and the listener
        // volume are read back from PlayerPrefs.
        Start(0);
        Assert.Equal(0.4f, AudioListener.volume);
        Engine.Press("Options");
        Assert.Equal((40f, 20f, 70f), (Value("Master"), Value("SoundPanel/Music"), Value("SFX")));
        Engine.Press("Reset");
        Assert.Equal((100f, 50f, 50f), (Value("Master"), Value("SoundPanel/Music"), Value("SFX")));
    }

    [Fact]
    public void CancelPutsBackTheSavedVolumes()
    {
        // PlayerPrefs is static and may hold volumes saved by another test, so Reset and Apply
        // first make the saved master volume 100.
        Start(0);
        Engine.Press("Options");
        Engine.Press("Reset");
        Engine.Press("Apply");
        Engine.Press("Options");
        Engine.Slide("Master", 10);
        Assert.Equal(0.1f, AudioListener.volume);
        // Cancel brings the listener back to the saved 1 although the slider had already applied
        // 0.1 live.
        Engine.Press("Cancel");
        Assert.Equal(1f, AudioListener.volume);
        Engine.Press("Options");
        Assert.Equal("100", Text("MasterValue"));
    }

    [Fact]
    public void ButtonsSoundAndTheBackgroundScrolls()
    {
        Start(0);
        Engine.Press("Options");
        Assert.Contains("sound Cancel (volume", Printed(() => Engine.Press("Cancel")));
        // The background's UV offset moves about 0.1 per second: one second plus the first frame
        // of 1/60 lands near 0.1017.
        Engine.Run(1);
        Assert.InRange(Find("Background").GetComponent<RawImage>().uvRect.position.x, 0.09f, 0.12f);
        Assert.Contains("sound Click (volume", Printed(() => Engine.Press("Play")));
    }

    [Fact]
    public void TheHudShowsTheStartValuesAndTheWaveBannerForTwoSeconds()
    {
        Start(1);
        Assert.Equal(("10", "1000", "01"), (Text("Lives"), Text("Hcoins"), Text("Wave")));
        Assert.Equal("WAVE 01", Text("WaveBanner/WaveNumber"));
        Engine.Run(1.9f);
        Assert.NotNull(Find("WaveBanner"));
        Engine.Run(0.2f);
        Assert.Null(Find("WaveBanner"));
    }

    [Fact]
    public void A100AntsWaitUnderTheSpawnerAndOneMoreComesEveryHalfSecond()
    {
        Start(1);
        // All 100 ants exist from the start as inactive children of the spawner.
        Assert.Equal(100, Ants.childCount);
        // By 0.75 s one ant is active and by 1.25 s a second, half a second's spawning later.
        Engine.Run(0.75f);
        Assert.Equal(1, Enumerable.Range(0, 100).Count(i => Ants.GetChild(i).gameObject.activeSelf));
        Engine.Run(0.5f);
        Assert.Equal(2, Enumerable.Range(0, 100).Count(i => Ants.GetChild(i).gameObject.activeSelf));
    }

    [Fact]
    public void AntsWalkThePathAndOneThatGetsThroughCostsALife()
    {
        Start(1);
        var first = Ants.GetChild(0);
        // About five seconds in, the first ant stands near (0, -1) on its path.
        Engine.Run(5);
        Assert.InRange(first.position.x, -0.1f, 0.1f);
        Assert.InRange(first.position.y, -1.5f, -0.5f);
        // By 10.75 s the first ant has reached the end: one life is lost and the ant is destroyed,
        // leaving 99 children, and the held Transform then compares equal to null.
        Engine.Run(5.75f);
        Assert.Equal(9, Hud.lives);
        Assert.True(first == null);
        Assert.Equal(99, Ants.childCount);
    }

    [Fact]
    public void TheGameIsOverExactlyAtNoLives()
    {
        Start(1);
        // Starting at 2 lives, the first ant through at 10.75 s leaves 1 and the game still runs;
        // the next, half a second later, reaches exactly 0, which stops time and shows GameOverUI.
        Hud.lives = 2;
        Engine.Run(10.75f);
        Assert.Equal(1, Hud.lives);
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Find("GameOverUI"));
        Engine.Run(0.5f);
        Assert.Equal(0, Hud.lives);
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(Find("GameOverUI"));
        Assert.Contains("ADS are being Displayed!", Printed(() => Engine.Press("Ads")));
        Engine.Press("Restart");
        // Restart reloads the level with 10 lives and the time scale back at 1.
        Engine.Run(0.2f);
        Assert.Equal((10, 1f), (Hud.lives, Time.timeScale));
    }

    [Fact]
    public void TheGameOverMenuGoesBackToTheMenu()
    {
        Start(1);
        Hud.lives = 0;
        Engine.Run(0.1f);
        Engine.Press("GameOverUI/Menu");
        Engine.Run(0.2f);
        Assert.NotNull(Find("Menu/Play"));
    }

    [Fact]
    public void PauseResumeAndSpeed()
    {
        Start(1);
        Engine.Press("Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(Find("PauseMenu"));
        Engine.Press("Resume");
        Assert.Null(Find("PauseMenu"));
        Engine.Press("Speed2");
        Assert.Equal(2, Time.timeScale);
        Engine.Press("Speed1");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void SetTimeKeepsTheSpeedAcrossPausesAndResumesAsBefore()
    {
        Start(1);
        var hud = Hud;
        // The time scale reads 0 after codes 3 and 4 and 2 after code 5; after codes 0 and 5 it
        // reads 0, and code 1 then gives 2 again, so the earlier speed of 2 is kept through the
        // pause.
        hud.SetTime(3);
        hud.SetTime(4);
        Assert.Equal(0, Time.timeScale);
        hud.SetTime(5);
        Assert.Equal(2, Time.timeScale);
        hud.SetTime(0);
        hud.SetTime(5);
        Assert.Equal(0, Time.timeScale);
        hud.SetTime(1);
        Assert.Equal(2, Time.timeScale);
    }

    [Fact]
    public void ATowerFromTheTestSpotTurnsShootsAndKillsTheFirstAntInRange()
    {
        Start(1);
        // The test spot gives a tower for nothing at (-4, -2), and its sprite stays fully opaque.
        Assert.Contains("TestSpot", Printed(() => Engine.Click("TestSpot")));
        Assert.Equal(1f, Find("TestSpot").GetComponent<SpriteRenderer>().color.a);
        Assert.Equal(new Vector2(-4, -2), (Vector2)Find("Archer(Clone)").transform.position);
        var printed = Printed(() => Engine.Run(2));
        Assert.Contains("sound ArcherShoot", printed);
        // Killing the first ant pays 5, so 1000 becomes 1005, and the spawner's first child is
        // then a different ant.
        Assert.Equal(1005, Hud.Hcoins);
        Assert.True(Ants.GetChild(0).name != "0");
        Assert.Matches(@"Pivot \(-4, -2\) angle \d", Printed(Engine.Show));
    }

    [Fact]
    public void BulletsPayByTheAntsColour()
    {
        Start(1);
        var yellow = Ants.GetChild(0).GetComponent<Ant>();
        yellow.isGreenAnt = false;
        yellow.isYellowAnt = true;
        Engine.Click("TestSpot");
        // The yellow ant's kill pays 10 (1000 to 1010), and the next ant's kill adds 5 more
        // (1015).
        Engine.Run(1.9f);
        Assert.Equal(1010, Hud.Hcoins);
        Engine.Run(1);
        Assert.Equal(1015, Hud.Hcoins);
    }

    [Fact]
    public void AClickOnATowerShowsItsEditAClickElsewhereHidesItAndSellRefundsAndRemovesIt()
    {
        Start(1);
        Engine.Click("TestSpot");
        Assert.Contains("EDIT!", Printed(() => Engine.Click("Archer(Clone)")));
        Assert.NotNull(Find("Archer(Clone)/Range"));
        Assert.NotNull(Find("Archer(Clone)/Edit"));
        // Clicking any other plot hides the tower's range and edit objects.
        Engine.Click("Plots/3");
        Assert.Null(Find("Archer(Clone)/Range"));
        Assert.Null(Find("Archer(Clone)/Edit"));
        Engine.Click("Archer(Clone)");
        Engine.Click("Sell");
        // The free tower from the test spot refunds 25 when sold: 1000 becomes 1025.
        Assert.Equal(1025, Hud.Hcoins);
        Assert.Null(Find("Archer(Clone)"));
    }

    [Fact]
    public void TheGridNamesItsTilesByColumnAndRow()
    {
        Start(1);
        var grid = Find("Grid").transform;
        // Tiles are named "column,row" with rows counting down from 0, and they are created row by
        // row.
        Assert.Equal(new[] { "0,0", "1,0", "2,0", "0,-1", "1,-1", "2,-1" }, Enumerable.Range(0, grid.childCount).Select(i => grid.GetChild(i).name));
        Assert.Equal(new Vector2(-7, 6), (Vector2)Find("Grid/1,-1").transform.position);
    }

    [Fact]
    public void BuildingTakesThePriceAndPutsTheTowerOnTheSelectedPlot()
    {
        Start(1);
        Engine.Click("Plots/2");
        // The green marker moves onto the chosen plot, and the bee tower then costs 250 (1000 to
        // 750) and stands where the marker was.
        Assert.Equal(new Vector2(4, -2), (Vector2)Find("PlotGreen").transform.position);
        Engine.Press("MachineBee");
        Assert.Equal(750, Hud.Hcoins);
        Assert.Equal(new Vector2(4, -2), (Vector2)Find("MachineBee(Clone)").transform.position);
        Assert.Null(Find("BuildTowers"));
        Assert.Null(Find("PlotGreen"));
        Assert.NotNull(Find("BuildSmoke"));
        // The build smoke is gone within 1.1 seconds.
        Engine.Run(1.1f);
        Assert.Null(Find("BuildSmoke"));
    }

    [Fact]
    public void NothingIsBuiltWhenTheHcoinsFallShort()
    {
        Start(1);
        Hud.Hcoins = 40;
        Engine.Click("Plots/0");
        Engine.Press("Archer");
        // With 40 Hcoins the archer is refused: the coins stay the same, no tower appears and the
        // build panel stays open.
        Assert.Equal(40, Hud.Hcoins);
        Assert.Null(Find("Archer(Clone)"));
        Assert.NotNull(Find("BuildTowers"));
    }

    [Fact]
    public void SellingRefundsByTheTowersType()
    {
        Start(1);
        Engine.Click("Plots/0");
        Engine.Press("Archer");
        Engine.Click("Plots/1");
        Engine.Press("Cannon");
        // Archer and cannon together cost 150 (1000 to 850), and selling refunds 25 for the archer
        // (875) and 50 for the cannon (925).
        Assert.Equal(850, Hud.Hcoins);
        Engine.Click("Archer(Clone)");
        Engine.Click("Sell");
        Assert.Equal(875, Hud.Hcoins);
        Engine.Click("Cannon(Clone)");
        Engine.Click("Sell");
        Assert.Equal(925, Hud.Hcoins);
    }

    [Fact]
    public void AChosenLanguageIsAppliedAndAppliedAgainWhenTheMenuLoads()
    {
        Start(0);
        Engine.Press("French_BT");
        // French gives the blue sprite to its button and grey to English, and reloading the menu
        // applies French again from what was saved.
        Assert.Equal(("Jouer", "Langue"), (Text("Play/Label"), Text("LanguageTitle")));
        Assert.Equal(("Blue", "Grey"), (Find("French_BT").GetComponent<Image>().sprite.name, Find("English_BT").GetComponent<Image>().sprite.name));
        Start(0);
        Assert.Equal("Jouer", Text("Play/Label"));
        Assert.Equal("Blue", Find("French_BT").GetComponent<Image>().sprite.name);
        Engine.Press("English_BT");
        Assert.Equal("Play", Text("Play/Label"));
    }
}
