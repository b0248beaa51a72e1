/*
 * Plays RunnerSceneDev and checks the race. The checks cover which car clone spawns, zones
 * spawning ahead of the car by mode, crashes and the game-over delay, camera switching and boost.
 * They also cover the pause menu and the settings it saves, restart counting and ads, the ways out
 * of the race, sign-in gated reports, music and timed scenery. Each test sets prefs before Open
 * because the scene reads them when it loads. Opening the scene again reloads it with whatever
 * prefs the last run left. The strings passed to Do stand for button presses, trigger touches, a
 * fall and waits on engine time.
 */
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;
using Xunit;
using static Play;

public class RaceTests
{
    /// <summary>
    /// The Canvas carries the race MenuManager, whose sliders, control images and ad limit are read
    /// directly.
    /// </summary>
    static MenuManager Menu => Get<MenuManager>("Canvas");

    /// <summary>
    /// Counts spawned crash effects, so that a second crash would show up as a second instance.
    /// </summary>
    static int CrashEffectsCount => Engine.Objects.Count(g => g.name.StartsWith("CrashEffects"));

    [Fact]
    public void TheChosenCarIsPlacedAndAnOutOfRangeChoiceGivesCarOne()
    {
        Fresh();
        // SelectedCar 3 gives Car3; 9 lies beyond the eight cars, so the race places Car1 instead.
        PlayerPrefs.SetInt("SelectedCar", 3);
        Open("RunnerSceneDev");
        Assert.Equal("Car3(Clone)", Car.name);
        PlayerPrefs.SetInt("SelectedCar", 9);
        Open("RunnerSceneDev");
        Assert.Equal("Car1(Clone)", Car.name);
    }

    [Theory]
    [InlineData("Easy", 8, false)]
    [InlineData("Medium", 13, false)]
    [InlineData("Hard", 14, false)]
    [InlineData("Extreme", 14, true)]
    [InlineData("", 8, false)]
    public void ZonesSpawnAheadOfTheCarFromTheRangeOfTheMode(string mode, int highestZone, bool turned)
    {
        Fresh();
        PlayerPrefs.SetString("GameMode", mode);
        Open("RunnerSceneDev");
        // Moving the car far ahead and waiting 5 s keeps zones spawning past it. The highest zone
        // number then shows the top of the mode's range: 8 for Easy and an unset mode, 13 for
        // Medium, and 14 for Hard and Extreme.
        Car.transform.position = new Vector3(0, 0, 20000);
        Engine.Wait(5);
        var zones = Engine.Objects.Where(g => g.name.StartsWith("Zone")).ToList();
        // A name like Zone12(Clone) loses its four-letter prefix and seven-character suffix,
        // leaving 12.
        Assert.Equal(highestZone, zones.Max(z => int.Parse(z.name[4..^7])));
        // A rotation w under 0.01 marks a zone turned by about a half turn, which only Extreme
        // produces.
        Assert.Equal(turned, zones.Any(z => z.transform.rotation.w < 0.01f));
        // The farthest zone must lie more than 100 units beyond the car.
        Assert.True(zones.Max(z => z.transform.position.z) > Car.transform.position.z + 100);
    }

    [Fact]
    public void HittingABarrierStopsEverythingAndShowsGameOverThreeSecondsLater()
    {
        Fresh();
        PlayerPrefs.SetFloat("AudioEffects", 0.25f);
        Open("RunnerSceneDev");
        Vector3 camera = GameObject.Find("MainCamera").transform.position;
        // The wait lets the race start before the barrier touch causes the crash.
        Do("wait 0.1", "touch RoadBarrier");
        // The camera is shaken by the crash, and by game over it is back at its start position, as
        // checked further down.
        Assert.NotEqual(camera, GameObject.Find("MainCamera").transform.position);
        Assert.Null(GameObject.Find("Controls"));
        // The crash effects are parented to the car and play at the saved AudioEffects volume of
        // 0.25.
        GameObject effects = GameObject.Find("CrashEffects(Clone)");
        Assert.Equal(Car.transform, effects.transform.parent);
        Assert.Equal(0.25f, effects.GetComponent<AudioSource>().volume);
        // The crash zeroes the throttle and stops the car audio, the boost sound and the race
        // music on the Canvas.
        Assert.Equal(0f, Car.GetComponent<CarUserControl>().SpeedAxis);
        Assert.False(Car.GetComponent<CarAudio>().enabled);
        Assert.False(Car.GetComponent<AudioSource>().isPlaying);
        Assert.False(Get<AudioSource>("BoostEffects").isPlaying);
        Assert.False(Get<AudioSource>("Canvas").isPlaying);
        // Measured from the touch, 2.9 s shows no game-over screen, and 3.0 s shows it.
        Do("wait 2.9");
        Assert.Null(GameObject.Find("GameOverScreen"));
        Do("wait 0.1");
        Assert.NotNull(GameObject.Find("GameOverScreen"));
        Assert.Equal(camera, GameObject.Find("MainCamera").transform.position);
    }

    [Fact]
    public void FallingCrashesOnceAndALaterBarrierDoesNothing()
    {
        Fresh();
        Open("RunnerSceneDev");
        // A fall counts as a crash; the later barrier touch must not spawn a second effect, yet
        // game over still follows.
        Do("fall", "wait 0.1");
        Assert.Equal(1, CrashEffectsCount);
        Assert.Equal(0f, Car.GetComponent<CarUserControl>().SpeedAxis);
        Assert.False(Get<AudioSource>("Canvas").isPlaying);
        Do("touch RoadBarrier", "wait 0.1");
        Assert.Equal(1, CrashEffectsCount);
        Do("wait 3");
        Assert.NotNull(GameObject.Find("GameOverScreen"));
    }

    [Fact]
    public void EachCameraSwitchTriggerTogglesTheCameras()
    {
        Fresh();
        Open("RunnerSceneDev");
        // Each touch of the trigger flips which of the two cameras is enabled.
        Do("touch CameraSwitch");
        Assert.False(Get<Camera>("MainCamera").enabled);
        Assert.True(Get<Camera>("ChaseCamera").enabled);
        Do("touch CameraSwitch");
        Assert.True(Get<Camera>("MainCamera").enabled);
        Assert.False(Get<Camera>("ChaseCamera").enabled);
    }

    [Fact]
    public void TheBoostButtonSpeedsUpTheCar()
    {
        Fresh();
        Open("RunnerSceneDev");
        Do("wait 0.1");
        // The forward speed after 0.1 s of driving is the baseline the boost must beat.
        float speed = Car.GetComponent<Rigidbody>().velocity.z;
        Do("BoostReference", "wait 0.1");
        Assert.True(Car.GetComponent<Rigidbody>().velocity.z > speed);
    }

    [Fact]
    public void PausingShowsTheSettingsAndUnpausingSavesAndAppliesThem()
    {
        Fresh();
        // Controller 2 makes scheme C the one shown on entry.
        PlayerPrefs.SetInt("Controller", 2);
        Open("RunnerSceneDev");
        Assert.NotNull(GameObject.Find("ControlC"));
        // Pausing slows time to 0.05 rather than stopping it. The value labels show the sliders
        // times 100, and the visibility value goes straight into the sample control's alpha.
        Do("PauseControl", "slide MusicSlider 0.4", "slide AudioEffectsSlider 0.2", "slide VisibilitySlider 0.3", "wait 0.1");
        Assert.Equal(0.05f, Time.timeScale);
        Assert.Equal("40", Get<TextMeshProUGUI>("MusicValue").text);
        Assert.Equal("30", Get<TextMeshProUGUI>("VisibilityValue").text);
        Assert.Equal(0.3f, Get<Image>("ExampleControlLeft").color.a);
        // Unpausing restores time, closes the menu and saves the three sliders and the dropdown
        // choice, then swaps to scheme A at the chosen alpha.
        Do("DropDownChange 0", "PauseControl");
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(GameObject.Find("PauseMenu"));
        Assert.Equal(0.4f, PlayerPrefs.GetFloat("MainMusic"));
        Assert.Equal(0.2f, PlayerPrefs.GetFloat("AudioEffects"));
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("ControlVisibility"));
        Assert.NotNull(GameObject.Find("ControlA"));
        Assert.Null(GameObject.Find("ControlC"));
        Assert.Equal(0.3f, Get<Image>("ControlA").color.a);
    }

    [Fact]
    public void EnteringTheRaceAppliesSavedSettingsWithVisibilityFiftyWhenUnset()
    {
        Fresh();
        PlayerPrefs.SetFloat("MainMusic", 0.6f);
        Open("RunnerSceneDev");
        Assert.Equal(0.6f, Menu.MusicSlider.value);
        // With no ControlVisibility saved, the slider and every control image alpha use 50, while
        // a saved 0.2 is applied as it is.
        Assert.Equal(50f, Menu.VisibilitySlider.value);
        Assert.All(Menu.ControlImages, i => Assert.Equal(50f, i.color.a));
        PlayerPrefs.SetFloat("ControlVisibility", 0.2f);
        Open("RunnerSceneDev");
        Assert.All(Menu.ControlImages, i => Assert.Equal(0.2f, i.color.a));
    }

    [Fact]
    public void AnUnknownControlTypeFallsBackToBOnEntryAndIsSavedAsBOnUnpause()
    {
        Fresh();
        // Controller 7 matches no scheme, so B is shown, and pausing then unpausing saves it as 1,
        // B's index.
        PlayerPrefs.SetInt("Controller", 7);
        Open("RunnerSceneDev");
        Assert.NotNull(GameObject.Find("ControlB"));
        Assert.Null(GameObject.Find("ControlA"));
        Do("PauseControl", "PauseControl");
        Assert.NotNull(GameObject.Find("ControlB"));
        Assert.Equal(1, PlayerPrefs.GetInt("Controller"));
    }

    [Fact]
    public void RestartingReloadsAndShowsAnAdWhenTheLimitIsReached()
    {
        Fresh();
        Open("RunnerSceneDev");
        // Opening the scene stores a RestartCount of 1 for a fresh player.
        Assert.Equal(1, PlayerPrefs.GetInt("RestartCount"));
        Assert.DoesNotContain("Ad played", Output("PauseControl", "RestartScene", "wait 0.1"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(2, PlayerPrefs.GetInt("RestartCount"));
        // The second and third restarts play no ad; on the fourth restart the ad plays, AdCount
        // becomes 1 and RestartCount starts again at 1.
        Assert.DoesNotContain("Ad played", Output("RestartScene", "wait 0.1", "RestartScene", "wait 0.1"));
        Assert.Contains("Ad played: video", Output("RestartScene", "wait 0.1"));
        Assert.Equal(1, PlayerPrefs.GetInt("AdCount"));
        Assert.Equal(1, PlayerPrefs.GetInt("RestartCount"));
    }

    [Theory]
    [InlineData(9, 5)]
    [InlineData(10, 7)]
    [InlineData(20, 10)]
    [InlineData(50, 15)]
    [InlineData(1000, 50)]
    public void TheAdLimitGrowsWithTheAdsShown(int ads, int limit)
    {
        Fresh();
        // The limit rises with AdCount: 9 ads give 5, 10 give 7, 20 give 10, 50 give 15 and 1000
        // give 50. Starting one below the limit, the first opening brings the count to the limit
        // and the next opening resets it to 0.
        PlayerPrefs.SetInt("AdCount", ads);
        PlayerPrefs.SetInt("RestartCount", limit - 1);
        Open("RunnerSceneDev");
        Assert.Equal(limit, Menu.AdLimit);
        Assert.Equal(limit, PlayerPrefs.GetInt("RestartCount"));
        Open("RunnerSceneDev");
        Assert.Equal(0, PlayerPrefs.GetInt("RestartCount"));
    }

    [Fact]
    public void TheMenusLeaveTheRaceWithTimeRestoredAndTheSubMenuToggles()
    {
        Fresh();
        Open("RunnerSceneDev");
        // ExtendMenu toggles the sub menu. MainMenu and Garage leave the paused race with time
        // back at 1, and ExitG requests quit.
        Do("PauseControl", "ExtendMenu");
        Assert.NotNull(GameObject.Find("SubMenu"));
        Do("ExtendMenu");
        Assert.Null(GameObject.Find("SubMenu"));
        Do("MainMenu");
        Assert.Equal(1f, Time.timeScale);
        Assert.NotNull(GameObject.Find("MainMenu"));
        Open("RunnerSceneDev");
        Do("PauseControl", "Garage");
        Assert.Equal(1f, Time.timeScale);
        Assert.NotNull(GameObject.Find("Floor"));
        Open("RunnerSceneDev");
        Do("ExitG");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void ThePauseMenuShowsAchievementsAndLeaderboardOnlyWhenSignedIn()
    {
        Fresh();
        Open("RunnerSceneDev");
        // Signed out, both taps try to authenticate, fail, and print no report for any player.
        string shown = Output("Achievements", "LeaderBoard", "wait 0.1");
        Assert.Contains("Authentication failed", shown);
        Assert.DoesNotContain(" of ", shown);

        Fresh("Ann");
        Open("RunnerSceneDev");
        shown = Output("Achievements", "wait 0.1");
        Assert.Contains("Username: Ann", shown);
        Assert.Contains("Achievements of Ann: CgkIi42LlP4TEAIQPQ", shown);
        // After this sign-out, with PLAYGAMES_USER still set, the leaderboard tap still reaches
        // Ann's leaderboards.
        PlayGamesPlatform.SignOut();
        Assert.Contains("Leaderboards of Ann", Output("LeaderBoard", "wait 0.1"));
    }

    [Fact]
    public void TheRaceMusicLoopsASongAtTheSavedVolume()
    {
        Fresh();
        PlayerPrefs.SetFloat("MainMusic", 0.5f);
        Open("RunnerSceneDev");
        AudioSource music = Get<AudioSource>("Canvas");
        // The music loops one of the controller's songs at the saved volume of 0.5.
        Assert.True(music.isPlaying && music.loop);
        Assert.Equal(0.5f, music.volume);
        Assert.Contains(music.clip, Get<MusicController>("Canvas").Song);
    }

    [Fact]
    public void BirdsShowOnEventThreeAndFlyRightUntilDestroyed()
    {
        Fresh();
        Open("RunnerSceneDev");
        var birds = Get<EventRandomizer>("BirdEvent");
        // The birds object is active exactly when the drawn event index is 3.
        Assert.Equal(birds.EventIndicator == 3, birds.EventObject.activeSelf);
        // EventEnabler starts the birds. Bird1 moves right between the first and second second,
        // and it is gone 20.1 s after the start.
        Do("EventEnabler", "wait 1");
        GameObject bird = GameObject.Find("Bird1");
        float x = bird.transform.position.x;
        Do("wait 1");
        Assert.True(bird.transform.position.x > x);
        Do("wait 18.1");
        Assert.Null(GameObject.Find("Bird1"));
    }

    [Fact]
    public void LavaRocksSpawnAtEachPointInTurnRiseAndAreDestroyed()
    {
        Fresh();
        Open("RunnerSceneDev");
        GameObject[] Rocks() => Engine.Objects.Where(g => g.name == "LavaRock(Clone)").ToArray();
        // The first rock appears within 1.1 s at z 280 above ground. Later rocks come at z 300 and
        // 320, 20 apart, and 17 s later the first rock has been destroyed.
        Do("wait 1.1");
        GameObject first = Assert.Single(Rocks());
        Assert.Equal(280f, first.transform.position.z);
        Assert.True(first.transform.position.y > 0);
        Do("wait 1.5");
        Assert.Equal(300f, Rocks()[1].transform.position.z);
        Do("wait 2");
        Assert.Equal(320f, Rocks()[2].transform.position.z);
        Do("wait 17");
        Assert.DoesNotContain(first, Rocks());
    }

    [Fact]
    public void TheSceneryTurnsAnimatesShiftsColourAndFades()
    {
        Fresh();
        Open("RunnerSceneDev");
        Do("wait 1");
        // After 1 s the windmill has turned so that its right axis points along negative z.
        Assert.Equal(-1f, GameObject.Find("Windmill").transform.right.z, 2);
        // The flag animator starts between 1 s and 2.1 s, by which time the fade text is also
        // gone.
        Assert.False(Get<Animator>("Flag").enabled);
        Assert.NotNull(GameObject.Find("FadeText"));
        Do("wait 1.1");
        Assert.True(Get<Animator>("Flag").enabled);
        Assert.Null(GameObject.Find("FadeText"));
        MaterialColourShift grass = Get<MaterialColourShift>("Grass");
        var greens = new List<float>();
        // Green is sampled every 0.25 s for 3.5 s. Its lowest sample must equal the start colour,
        // and its highest must lie between 0.95 and the end colour.
        for (int i = 0; i < 14; i++)
        {
            Do("wait 0.25");
            greens.Add(grass.GreenMaterial1.color.g);
        }
        Assert.Equal(grass.GreenMaterial1StartColour.g, greens.Min());
        Assert.InRange(greens.Max(), 0.95f, grass.GreenMaterial1EndColour.g);
    }
}
