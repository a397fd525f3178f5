/*
 * Drives the game only through Program.Start and text commands passed to Program.Execute, such as
 * "press Play", "wait 5.5", "tap x y" and "key Escape", then checks object state and what was
 * printed. Console.Out is swapped for a StringWriter in the constructor, so Output holds every
 * line printed since the test began. Engine.Reset runs in both the constructor and Dispose. Test
 * parallelization is off because the console, the engine and GameControler.Instance are shared
 * static state. Helpers find objects by name under a panel, wait frame by frame for shapes, turn
 * world positions into screen taps and play a round until it is lost.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as the player does, in a fresh data folder, and reads what the scripts show and print.
public class GameTests : IDisposable
{
    /// <summary>
    /// A new random folder for each test keeps saved preferences and screenshots from leaking
    /// between tests; Dispose deletes it.
    /// </summary>
    readonly string dataPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    readonly StringWriter output = new StringWriter();
    /// <summary>
    /// Kept so Dispose can restore the real console, since Console.SetOut changes it for the whole
    /// process.
    /// </summary>
    readonly TextWriter console = Console.Out;

    public GameTests()
    {
        Console.SetOut(output);
        // Reset comes before Start so the game boots on an empty engine that saves into this
        // test's folder.
        Engine.Reset(dataPath);
        Program.Start();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Engine.Reset(dataPath);
        if (Directory.Exists(dataPath))
        {
            Directory.Delete(dataPath, true);
        }
    }

    string Output
    {
        get { return output.ToString(); }
    }

    static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Execute(command);
        }
    }

    /// <summary>
    /// A null panel finds root objects: with no parent the ?. yields null, and null == null holds.
    /// First throws when nothing matches, so a wrong name fails the test at once.
    /// </summary>
    static GameObject Find(string panel, string name)
    {
        return Engine.Objects.First(obj => obj.name == name && obj.transform.parent?.gameObject.name == panel);
    }

    static T Get<T>(string panel, string name)
    {
        return Find(panel, name).GetComponent<T>();
    }

    static GameObject[] Shapes()
    {
        // Only shapes active in the hierarchy count, so inactive ones are skipped.
        return Engine.Objects.Where(obj => obj.CompareTag("Shape") && obj.activeInHierarchy).ToArray();
    }

    // A shape that has started, so that it wears a sprite of the chosen set.
    static GameObject FindShape(bool goal)
    {
        // With goal true this picks a shape wearing randomGoalShape; with false, one wearing any
        // other sprite of the set. It gives null when none matches, and when randomGoalShape is
        // null every started shape counts as not a goal.
        return Shapes().FirstOrDefault(obj => GameControler.Instance.listSpriteShape.Contains(obj.GetComponent<SpriteRenderer>().sprite)
            && (obj.GetComponent<SpriteRenderer>().sprite == GameControler.Instance.randomGoalShape) == goal);
    }

    static GameObject WaitForShape(bool goal)
    {
        // Advances up to 3600 frames, one at a time, until such a shape shows; a null result from
        // FindShape reads as false through the implicit bool.
        for (int frame = 0; frame < 3600 && !FindShape(goal); frame++)
        {
            Engine.Frame();
        }
        // The search runs once more after the loop, so a shape found on the last frame is returned
        // and a timeout is thrown only when none came.
        return FindShape(goal) ?? throw new TimeoutException("no such shape");
    }

    static void Tap(GameObject shape)
    {
        // Projecting through the main camera makes the tap land where a touch on the shape would;
        // the invariant culture writes coordinates with a dot, as "tap 240.5 400", whatever the
        // machine's culture.
        Vector3 point = Camera.main.WorldToScreenPoint(shape.transform.position);
        Do(string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", point.x, point.y));
    }

    static void StartRound()
    {
        // The countdown takes 5.5 seconds, as PlayCountsDownThenStarts shows (1.5 + 1 + 1 + 1 +
        // 1), so the round is in Playing when this returns.
        Do("press Play", "wait 5.5");
    }

    static void LoseRound(int score)
    {
        StartRound();
        // Setting the score after the countdown lets a test choose the score the round ends from.
        GameControler.Instance.score = score;
        // Each pass taps one non-goal shape, which costs a life, or advances a frame when none is
        // on screen; after 3600 passes it gives up without throwing, and the caller's asserts then
        // fail.
        for (int frame = 0; frame < 3600 && GameControler.Instance.stateGame != GameControler.GameState.GameOver; frame++)
        {
            GameObject other = FindShape(false);
            if (other)
            {
                Tap(other);
            }
            else
            {
                Engine.Frame();
            }
        }
    }

    [Fact]
    public void MainMenuOpensWithOptionsOnAdsAndSignIn()
    {
        Assert.True(Find(null, "MainMenu").activeInHierarchy);
        Assert.False(Find(null, "Option").activeInHierarchy);
        // With no saved preferences, sound and vibration start on and are stored as 1.
        Assert.Equal(1, PlayerPrefs.GetInt(UIManagerMainMenu.opSoundPrefName));
        Assert.Equal(1, PlayerPrefs.GetInt(UIManagerMainMenu.opVibratePrefName));
        Assert.Equal("Sound:On", Get<Text>("Option", "Sound").text);
        Assert.Equal("Vibrate:On", Get<Text>("Option", "Vibrate").text);
        Assert.Equal(1, AudioListener.volume);
        Assert.Contains("Ad: banner YOUR_BANNER_AD_UNIT_ID at Top: load", Output);
        Assert.Contains("Ad: interstitial YOUR_INTERSTITIAL_AD_UNIT_ID: load", Output);
        Assert.Contains("Log: Login success", Output);
        // The icon shows one of the sprites it may choose from.
        Assert.Contains(Get<Image>(null, "Icon").overrideSprite, Get<RandomIcon>(null, "Icon").listIconToChoice);
    }

    [Fact]
    public void OptionsToggleAndAreKeptAfterARestart()
    {
        Do("press Options", "press Sound", "press Vibrate");
        Assert.Equal("Sound:Off", Get<Text>("Option", "Sound").text);
        Assert.Equal("Vibrate:Off", Get<Text>("Option", "Vibrate").text);
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(0, PlayerPrefs.GetInt(UIManagerMainMenu.opVibratePrefName));
        Do("press Back");
        Assert.True(Find(null, "MainMenu").activeInHierarchy);
        Assert.False(Find(null, "Option").activeInHierarchy);

        // Resetting and starting again with the same folder acts as a restart, so only what was
        // saved survives, as the Sound:Off label shows.
        Engine.Reset(dataPath);
        Program.Start();
        Assert.Equal("Sound:Off", Get<Text>("Option", "Sound").text);
        Assert.Equal(0, AudioListener.volume);
        Do("press Options", "press Sound");
        Assert.Equal("Sound:On", Get<Text>("Option", "Sound").text);
        Assert.Equal(1, PlayerPrefs.GetInt(UIManagerMainMenu.opSoundPrefName));
    }

    [Fact]
    public void InfoBoxShowsAndGoesBack()
    {
        Do("press Info");
        Assert.True(Find(null, "InfoBox").activeInHierarchy);
        Assert.False(Find(null, "MainMenu").activeInHierarchy);
        Do("press Back");
        Assert.False(Find(null, "InfoBox").activeInHierarchy);
        Assert.True(Find(null, "MainMenu").activeInHierarchy);
    }

    [Fact]
    public void PlayCountsDownThenStarts()
    {
        Do("press Play");
        GameControler game = GameControler.Instance;
        Assert.Equal("Playing", Application.loadedLevelName);
        Assert.Contains("Ad: banner YOUR_BANNER_AD_UNIT_ID at Bottom: load", Output);
        Assert.Contains(game.listSpriteShape, game.listChooseSprite);
        Assert.Contains(game.randomGoalShape, game.listSpriteShape);
        Assert.Equal(game.randomGoalShape, game.hintImage.overrideSprite);
        Assert.Contains(game.hintImage.material.color, game.shapePrefabs.colorChoice);
        Assert.Contains(game.backGround.GetComponent<Renderer>().material.color, game.colorRandomForBG);
        Assert.Equal("5", game.scoreLabel.text);
        // The first step waits 1.5 seconds and the rest 1 each, so the label reads 4, 3, 2, 1
        // while the game stays in WarmUp.
        foreach (string count in new[] { "4", "3", "2", "1" })
        {
            Do(count == "4" ? "wait 1.5" : "wait 1");
            Assert.Equal(count, game.scoreLabel.text);
            Assert.Equal(GameControler.GameState.WarmUp, game.stateGame);
        }
        Assert.Equal("READY!", game.hintLabel.text);
        // The bottom banner stays up through the countdown and is hidden only once play begins.
        Assert.DoesNotContain("Bottom: hide", Output);
        Do("wait 1");
        Assert.Equal(GameControler.GameState.Playing, game.stateGame);
        Assert.Equal("0", game.scoreLabel.text);
        Assert.False(game.hintImage.enabled);
        Assert.False(game.hintLabel.enabled);
        Assert.Contains("Ad: banner YOUR_BANNER_AD_UNIT_ID at Bottom: hide", Output);
    }

    [Fact]
    public void ShapesSpawnApartInsideTheViewAndGo()
    {
        StartRound();
        Do("wait 2");
        GameObject[] shapes = Shapes();
        Assert.NotEmpty(shapes);
        foreach (GameObject shape in shapes)
        {
            Vector3 position = shape.transform.position;
            Assert.InRange(position.x, -3f, 3f);
            Assert.InRange(position.y, -5f, 5f);
            Assert.Contains(shape.GetComponent<SpriteRenderer>().sprite, GameControler.Instance.listSpriteShape);
            // No shape's position falls inside another shape's renderer bounds, so they spawn
            // apart.
            Assert.DoesNotContain(shapes, other => other != shape && other.GetComponent<Renderer>().bounds.Contains(position));
        }
        Do("wait 2.6");
        // All shapes seen at 2 seconds are gone 2.6 seconds later; a destroyed object reads as
        // false.
        Assert.DoesNotContain(shapes, shape => shape);
    }

    [Fact]
    public void TappingTheGoalScoresAndSpeedsUp()
    {
        StartRound();
        GameObject goal = WaitForShape(true);
        Tap(goal);
        // One goal tap gives exactly one point and shows it on the label.
        Assert.Equal(1, (int)GameControler.Instance.score);
        Assert.Equal("1", GameControler.Instance.scoreLabel.text);
        Assert.Contains("Sound: TouchSound at volume 1", Output);
        Assert.False(goal);
        // One goal tap lowers delaySpawn to 0.98 and delayRemove to 2.47; comparing to three
        // decimals allows for float rounding.
        Assert.Equal(0.98f, GeneratorScript.Instance.delaySpawn, 3);
        Assert.Equal(2.47f, GeneratorScript.Instance.delayRemove, 3);
        // Tapping the goal costs no life.
        Assert.True(GameControler.Instance.healthIcon1.enabled);
    }

    [Fact]
    public void SpeedUpStopsAtItsMinimums()
    {
        StartRound();
        GeneratorScript generator = GeneratorScript.Instance;
        // Starting at the minimums, a goal tap leaves both delays there rather than going below
        // them.
        generator.delaySpawn = generator.minDelaySpawn;
        generator.delayRemove = generator.minDelayRemove;
        Tap(WaitForShape(true));
        Assert.Equal(generator.minDelaySpawn, generator.delaySpawn);
        Assert.Equal(generator.minDelayRemove, generator.delayRemove);
    }

    [Fact]
    public void TappingAnotherShapeCostsALifeAndShakes()
    {
        StartRound();
        // With no goal, no shape that goes costs a life, so this tap is the only miss.
        GameControler.Instance.randomGoalShape = null;
        GameObject other = WaitForShape(false);
        Tap(other);
        Assert.Equal(0, (int)GameControler.Instance.score);
        Assert.False(other);
        // One miss hides the first health icon and leaves the second.
        Assert.False(GameControler.Instance.healthIcon1.enabled);
        Assert.True(GameControler.Instance.healthIcon2.enabled);
        // The newline makes this match only a printed line ending in Vibrate.
        Assert.Contains("Vibrate" + Environment.NewLine, Output);

        int printed = Output.Length;
        // A tap at 1, 799 meets no shape: no life is lost and nothing is printed, as the unchanged
        // output length shows.
        Do("tap 1 799");
        Assert.True(GameControler.Instance.healthIcon2.enabled);
        Assert.Equal(printed, Output.Length);

        // The shake moves the camera off its rest position of (0, 0, -10) at 0.2 seconds and has
        // ended by 0.7.
        Do("wait 0.2");
        Assert.NotEqual(new Vector3(0, 0, -10), Camera.main.transform.position);
        Do("wait 0.5");
        Assert.Equal(new Vector3(0, 0, -10), Camera.main.transform.position);
    }

    [Fact]
    public void NoVibrationWhenItIsOff()
    {
        // Vibration is turned off and the menu closed before the round starts.
        Do("press Options", "press Vibrate", "press Back");
        StartRound();
        Tap(WaitForShape(false));
        Assert.False(GameControler.Instance.healthIcon1.enabled);
        Assert.DoesNotContain("Vibrate" + Environment.NewLine, Output);
    }

    [Fact]
    public void AnUntappedGoalCostsALifeWhenItGoes()
    {
        StartRound();
        GameObject goal = WaitForShape(true);
        // 2.6 seconds is past the goal's lifetime, so it goes untapped and costs the first life.
        Do("wait 2.6");
        Assert.False(goal);
        Assert.False(GameControler.Instance.healthIcon1.enabled);
    }

    [Fact]
    public void TheLastLifeEndsTheGameAndKeepsTheHighScore()
    {
        LoseRound(5);
        int score = GameControler.Instance.score;
        // The final score is read back rather than assumed, and may lie anywhere from 2 to 5.
        Assert.InRange(score, 2, 5);
        Assert.False(GameControler.Instance.healthIcon3.enabled);
        Assert.True(Find(null, "GameOver").activeInHierarchy);
        Assert.False(Find(null, "Playing").activeInHierarchy);
        Assert.Equal(score.ToString(), Get<Text>("GameOver", "Score").text);
        Assert.Equal(score.ToString(), Get<Text>("GameOver", "HighScore").text);
        // The high score is kept through ObscuredPrefs under "HighScore"; PlayerPrefs under the
        // same key does not hold the plain number.
        Assert.Equal(score, ObscuredPrefs.GetInt("HighScore"));
        Assert.NotEqual(score, PlayerPrefs.GetInt("HighScore"));
        Assert.Contains("Sound: GameOverSound", Output);
        // From fresh preferences, the first death shows no interstitial.
        Assert.DoesNotContain("interstitial YOUR_INTERSTITIAL_AD_UNIT_ID: show", Output);
        // Shapes still on screen at game over are gone 0.1 seconds later.
        Do("wait 0.1");
        Assert.Empty(Shapes());

        Do("press Retry");
        Assert.Equal(score.ToString(), Get<Text>("Pause", "HighScore").text);
        // A round begun at score 1 must not replace the higher score already kept, which is at
        // least 2.
        LoseRound(1);
        Assert.Equal(score.ToString(), Get<Text>("GameOver", "HighScore").text);
        Assert.Equal(score, ObscuredPrefs.GetInt("HighScore"));
    }

    [Fact]
    public void TheFifthDeathShowsTheInterstitialAndResetsTheCount()
    {
        // With 3 deaths saved, the first loss raises the count to 4 with no ad; the next is the
        // fifth, which shows the interstitial and resets the count to 0.
        PlayerPrefs.SetInt("DeathTimes", 3);
        LoseRound(0);
        Assert.Equal(4, PlayerPrefs.GetInt("DeathTimes"));
        Assert.DoesNotContain("interstitial YOUR_INTERSTITIAL_AD_UNIT_ID: show", Output);
        Do("press Retry");
        LoseRound(0);
        Assert.Equal(0, PlayerPrefs.GetInt("DeathTimes"));
        Assert.Contains("interstitial YOUR_INTERSTITIAL_AD_UNIT_ID: show", Output);
    }

    [Fact]
    public void PauseStopsTimeSpawnsAndExpiries()
    {
        StartRound();
        Do("key Escape");
        Assert.True(Find(null, "Pause").activeInHierarchy);
        // With the time scale at 0, no shape spawns or expires during the 5 seconds below, so the
        // same shapes remain.
        Assert.Equal(0, Time.timeScale);
        GameObject[] shapes = Shapes();
        Do("wait 5");
        Assert.Equal(shapes, Shapes());
        // A second Escape resumes play, and the Playing panel's Animator is left disabled.
        Do("key Escape");
        Assert.Equal(GameControler.GameState.Playing, GameControler.Instance.stateGame);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Find(null, "Playing").GetComponent<Animator>().enabled);
        Do("press Pause");
        Assert.Equal(GameControler.GameState.Pause, GameControler.Instance.stateGame);
        Do("press Resume");
        Assert.True(Find(null, "Playing").activeInHierarchy);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void HomeReturnsToTheMenuWithoutSigningInAgain()
    {
        StartRound();
        Do("key Escape", "press Home");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.True(Find(null, "MainMenu").activeInHierarchy);
        // Exactly one sign-in line over the whole test shows that returning Home did not sign in
        // again.
        Assert.Single(Output.Split(Environment.NewLine), line => line == "Log: Login success");
    }

    [Fact]
    public void LeaderboardShowsTheKeptHighScore()
    {
        LoseRound(7);
        Do("press Leaderboard");
        // The leaderboard line carries the high score kept through ObscuredPrefs after a round
        // begun at 7.
        Assert.Contains("Play Games: leaderboard YOUR_LEADERBOARD_ID, best score " + ObscuredPrefs.GetInt("HighScore"), Output);
    }

    [Fact]
    public void RateOpensTheStorePage()
    {
        LoseRound(0);
        Do("press Rate");
        Assert.Contains("Open URL: market://details?id=", Output);
    }

    [Fact]
    public void ShareSavesAPngAndSendsIt()
    {
        LoseRound(0);
        Do("press Share");
        string png = Assert.Single(Directory.GetFiles(dataPath, "*.png"));
        // A PNG file starts with the byte 0x89 followed by the letters PNG.
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(png).Take(4));
        Assert.Contains("Android: android.net.Uri.parse(file://" + png + ")", Output);
        Assert.Contains("Android: com.unity3d.player.UnityPlayer.currentActivity.startActivity(android.content.Intent)", Output);
    }

    [Fact]
    public void ParticlesGoOnTheirSortingLayer()
    {
        Do("press Play");
        Renderer particles = Get<Renderer>(null, "Particles");
        // After Play, the particles draw on the Effects sorting layer at order 1.
        Assert.Equal("Effects", particles.sortingLayerName);
        Assert.Equal(1, particles.sortingOrder);
    }
}
