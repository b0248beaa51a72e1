/*
 * Opens MenuScene for a fresh player and checks the main menu. The checks cover the saved music
 * volume in the slider and audio source, and the welcome text or sign-in button depending on
 * sign-in. They also cover the loading screen after Start, the achievements and leaderboard
 * reports captured from the console, quitting, the section banners and the control type dropdown.
 * Sign-in succeeds only when PLAYGAMES_USER is set. Setting it after the scene has opened lets a
 * later sign-in attempt succeed.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class MenuTests
{
    [Fact]
    public void OpeningTheMenuSetsTheMusicAndWelcomesASignedInPlayer()
    {
        Fresh("Ann");
        PlayerPrefs.SetFloat("MainMusic", 0.3f);
        Open("MenuScene");
        // A saved MainMusic of 0.3 must reach both the slider and the OptionScreen audio source.
        Assert.Equal(0.3f, Get<Slider>("MainAudioSlider").value);
        Assert.Equal(0.3f, Get<AudioSource>("OptionScreen").volume);
        Assert.Equal("Welcome Back Ann !", Get<TextMeshProUGUI>("UserNameText").text);
        Assert.Null(GameObject.Find("SigninButton"));
        Assert.Null(GameObject.Find("SigninSplash"));
    }

    [Fact]
    public void AFailedSignInShowsTheSignInButton()
    {
        // Fresh with no player makes the sign-in attempt made on opening fail.
        Fresh();
        Open("MenuScene");
        Assert.Equal("Sign In Failed", Get<TextMeshProUGUI>("UserNameText").text);
        Assert.NotNull(GameObject.Find("SigninButton"));
        Assert.Null(GameObject.Find("SigninSplash"));
    }

    [Fact]
    public void SaveOptionsStoresTheMusicVolume()
    {
        Fresh();
        Open("MenuScene");
        Do("slide MainAudioSlider 0.7", "SaveOptions");
        Assert.Equal(0.7f, PlayerPrefs.GetFloat("MainMusic"));
    }

    [Fact]
    public void StartShowsOneTipAndTheProgressThenOpensTheGarage()
    {
        Fresh();
        Open("MenuScene");
        // After 0.04 s the load is still running. Exactly one Tip object is active, and the
        // progress text is the slider value times 100 followed by a percent sign, so 0.5 would
        // read "50%".
        Do("StartScene", "wait 0.04");
        Assert.Single(Engine.Objects, g => g.name.StartsWith("Tip") && g.activeInHierarchy);
        float progress = Get<Slider>("LoadSlider").value;
        Assert.InRange(progress, 0.1f, 0.9f);
        Assert.Equal(progress * 100f + "%", Get<TextMeshProUGUI>("LoadProgress").text);
        // Another 0.1 s lets the load finish and opens the garage, found by its Floor object.
        Do("wait 0.1");
        Assert.NotNull(GameObject.Find("Floor"));
    }

    [Fact]
    public void AchievementsAndLeaderboardShowOnlyWhenSignedIn()
    {
        Fresh();
        Open("MenuScene");
        // Signed out, the tap tries to sign in first; the failure is printed, no report follows,
        // and the welcome text keeps the failure message.
        string shown = Output("ShowAchievements", "wait 0.1");
        Assert.Contains("Sign-in failed", shown);
        Assert.DoesNotContain("Achievements of", shown);
        Assert.Equal("Sign In Failed", Get<TextMeshProUGUI>("UserNameText").text);

        Fresh("Ann", "CgkIi42LlP4TEAIQCA");
        Open("MenuScene");
        shown = Output("ShowAchievements", "ShowLeaderBoard");
        // The first id was not passed to Fresh: it is listed once Ann is signed in, ahead of the
        // id that was passed.
        Assert.Contains("Achievements of Ann: CgkIi42LlP4TEAIQPQ, CgkIi42LlP4TEAIQCA", shown);
        Assert.Contains("Leaderboards of Ann", shown);
    }

    [Fact]
    public void ASignInOnTheAchievementsOrLeaderboardTapOpensThemOnceItSucceeds()
    {
        Fresh();
        Open("MenuScene");
        // With the user set only after the menu has opened, the sign-in started by the tap
        // succeeds, then the leaderboard opens and signedin becomes true.
        Environment.SetEnvironmentVariable("PLAYGAMES_USER", "Ann");
        string shown = Output("ShowLeaderBoard", "wait 0.1");
        Assert.Contains("Signed in!", shown);
        Assert.Contains("Leaderboard CgkIi42LlP4TEAIQAw of Ann", shown);
        Assert.True(Get<MainMenuManager>("MainMenu").signedin);

        Fresh();
        Open("MenuScene");
        Environment.SetEnvironmentVariable("PLAYGAMES_USER", "Ann");
        // The achievements tap follows the same path and also updates the welcome text.
        Assert.Contains("Achievements of Ann", Output("ShowAchievements", "wait 0.1"));
        Assert.Equal("Welcome Back Ann !", Get<TextMeshProUGUI>("UserNameText").text);
    }

    [Fact]
    public void QuitGameQuits()
    {
        Fresh();
        Open("MenuScene");
        Do("QuitGame");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void OnlyASavedFiveShowsTheGoldBanner()
    {
        Fresh();
        // FOX at 5 shows the gold banner; SPINE at 4, one short, keeps the black one.
        PlayerPrefs.SetFloat("FOX", 5);
        PlayerPrefs.SetFloat("SPINE", 4);
        Open("MenuScene");
        var fox = Get<BannerSectionManager>("BannerFOX");
        var spine = Get<BannerSectionManager>("BannerSPINE");
        Assert.True(fox.BannerGold.activeSelf && !fox.BannerBlack.activeSelf);
        Assert.True(spine.BannerBlack.activeSelf && !spine.BannerGold.activeSelf);
    }

    [Fact]
    public void TheControlTypeListIsShownAndTheChoiceSaved()
    {
        Fresh();
        Open("MenuScene");
        Assert.Equal(new[] { "Type A", "Type B", "Type C" }, Get<TMP_Dropdown>("ControlTypeDropDown").options);
        // The option index is saved as it is, so 2 stands for Type C.
        Do("DropDownChange 2");
        Assert.Equal(2, PlayerPrefs.GetInt("Controller"));
    }
}
