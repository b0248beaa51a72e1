/*
 * Drives the CarLab garage through the same commands its buttons use, then checks what each leaves
 * behind. That covers the current car number, name text and handling slider, the floor's eased
 * position, the lock glass on each car, and the prefs saved when leaving. Cars run from 1 to 8. A
 * car opens through a saved flag set to 5, or through sign-in and the achievement ids that Fresh
 * passes in.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class GarageTests
{
    /// <summary>
    /// The Floor object carries the GarageMenu, so the car index and the floor's target x are read
    /// from it.
    /// </summary>
    static GarageMenu Garage => Get<GarageMenu>("Floor");

    [Fact]
    public void BrowsingWrapsBetweenTheFirstAndLastCarAndEasesTheFloor()
    {
        Fresh();
        Open("CarLab");
        // Left from car 1 wraps round to car 8; right from car 8 wraps back to car 1, whose target
        // x is 0.
        Do("MoveFloorLeft");
        Assert.Equal(8, Garage.CarNumber);
        Assert.Equal("HYPHORIAN - XR", Get<TextMeshProUGUI>("CarName").text);
        Assert.Equal(10f, Get<Slider>("HandlingSlider").value);
        // Two seconds of easing bring the floor close to the eighth car's x, compared to one
        // decimal place.
        Do("wait 2");
        Assert.Equal(-57.064f, GameObject.Find("Floor").transform.position.x, 1);
        Do("MoveFloorRight");
        Assert.Equal(1, Garage.CarNumber);
        Assert.Equal(0f, Garage.NewFloorPositionX);
        Do("MoveFloorRight");
        Assert.Equal("HAMMERHEAD", Get<TextMeshProUGUI>("CarName").text);
        // These targets fit a spacing of 8.152 per car: car 2 at -8.152 and car 8 at 7 × -8.152 =
        // -57.064.
        Assert.Equal(-8.152f, Garage.NewFloorPositionX, 3);
        Assert.Equal(4f, Get<Slider>("HandlingSlider").value);
    }

    [Fact]
    public void SignedOutOnlySavedFlagsOpenCarsAndNextShowsForOpenCars()
    {
        Fresh();
        PlayerPrefs.SetFloat("CASAWA", 5);
        Open("CarLab");
        Assert.NotNull(GameObject.Find("SigninButton"));
        Assert.NotNull(GameObject.Find("NextButton"));
        Do("MoveFloorRight");
        // Signed out, car 2 stays locked and Next is hidden; CASAWA at 5 opens car 3, which brings
        // Next back.
        Assert.NotNull(GameObject.Find("LockGlass2"));
        Assert.Null(GameObject.Find("NextButton"));
        Do("MoveFloorRight");
        Assert.Null(GameObject.Find("LockGlass3"));
        Assert.NotNull(GameObject.Find("NextButton"));
    }

    [Fact]
    public void SigningInOpensCarTwoAndAchievementsOpenAndSaveTheirCarsAndSections()
    {
        // The second argument lists achievement ids the player already has. Signing in opens car
        // 2, and with these two ids car 8 also opens and XR and FOX are saved as 5, while car 7
        // stays locked and SPINE stays 0.
        Fresh("Ann", "CgkIi42LlP4TEAIQPA,CgkIi42LlP4TEAIQCA");
        Open("CarLab");
        Assert.Null(GameObject.Find("SigninButton"));
        Assert.Null(GameObject.Find("LockGlass2"));
        Assert.Null(GameObject.Find("LockGlass8"));
        Assert.NotNull(GameObject.Find("LockGlass7"));
        Assert.Equal(5f, PlayerPrefs.GetFloat("XR"));
        Assert.Equal(5f, PlayerPrefs.GetFloat("FOX"));
        Assert.Equal(0f, PlayerPrefs.GetFloat("SPINE"));

        // A saved flag still opens its car while signed in.
        Fresh("Ann");
        PlayerPrefs.SetFloat("CASAWA", 5);
        Open("CarLab");
        Assert.Null(GameObject.Find("LockGlass3"));
    }

    [Theory]
    [InlineData("CASAWA", 3)]
    [InlineData("BOLSTER", 4)]
    [InlineData("TARHEAD", 5)]
    [InlineData("PRIMERO", 6)]
    [InlineData("RIVALR", 7)]
    [InlineData("XR", 8)]
    public void EachSavedFlagOpensItsOwnCar(string flag, int car)
    {
        Fresh();
        PlayerPrefs.SetFloat(flag, 5);
        Open("CarLab");
        // Cars 2 to 8 are checked, and only the flagged car may lack its lock glass; car 2 stays
        // locked because the player is signed out.
        for (int i = 2; i <= 8; i++)
            Assert.Equal(i != car, GameObject.Find("LockGlass" + i) != null);
    }

    [Fact]
    public void StartGameSavesModeAndCarAndOpensTheRace()
    {
        Fresh();
        Open("CarLab");
        // Car 2 is chosen in Hard mode; the short wait lets the race scene load and spawn the
        // chosen car's clone.
        Do("MoveFloorRight", "StartGame Hard", "wait 0.1");
        Assert.Equal("Hard", PlayerPrefs.GetString("GameMode"));
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedCar"));
        Assert.Equal("Car2(Clone)", Car.name);
    }

    [Fact]
    public void ReturntoMainSavesTheCarAndOpensTheMenu()
    {
        Fresh();
        Open("CarLab");
        // Left from car 1 selects car 8, which is the car saved on return.
        Do("MoveFloorLeft", "ReturntoMain", "wait 0.1");
        Assert.Equal(8, PlayerPrefs.GetInt("SelectedCar"));
        Assert.NotNull(GameObject.Find("MainMenu"));
    }
}
