/*
 * Runs the in-run pause menu and its settings: Start restores saved audio, control visibility and
 * control scheme, and counts restarts toward an ad threshold that grows with the number of ads
 * already shown. PauseControl toggles a slowed time scale along with the menu, and resuming saves
 * the audio levels and reapplies the control layout through ControlOptions. Scene changes reset
 * the time scale to 1. Achievements and leaderboards go through Google Play Games sign-in, and a
 * view asked for before sign-in waits in afterLogin until the callback.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using TMPro;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour
{
    public bool paused;
    public bool firstplay;
    public bool extend;
    /// <summary>
    /// SETTING GAMEOBJECTS ENSURE THAT THEY ARE SET NEXT TO THE SLIDERS
    /// </summary>
    public Slider MusicSlider;
    public Slider AudioEffectsSlider;

    public Slider VisibilitySlider;
    /// <summary>
    /// Restarts since the last ad, kept in PlayerPrefs across scene loads.
    /// </summary>
    public int RestartCount;
    /// <summary>
    /// Total ads shown; Start uses it to choose AdLimit.
    /// </summary>
    public int AdCount;
    public int AdLimit;
    // A view asked for before sign-in; LoginUser's callback shows it once the sign-in succeeds.
    System.Action afterLogin;
    public TextMeshProUGUI MusicSliderValueText;
    public TextMeshProUGUI AudioEffectsSliderValueText;
    public TextMeshProUGUI VisibilitySliderValueText;
    public GameObject PauseMenu;
    public GameObject Player;
    public GameObject subMenu;
    public GameObject ControlA;
    public GameObject ControlB;
    public GameObject ControlC;

    //control images for visibility
    public Image[] ControlImages;
    public Image ControlExampleImageL;
    public Image ControlExampleImageR;

    public int TypeSelected;
    void Start()
    {
        /// <summary>
        /// LOADING PLAYERPREFS SO THAT WHEN COMING INTO THE SCENE THE SLIDERS ARE THE SAME VALUE AS SAVED
        /// </summary>
        ///Load settings when coming into the scene
        MusicSlider.value = PlayerPrefs.GetFloat("MainMusic");
        AudioEffectsSlider.value = PlayerPrefs.GetFloat("AudioEffects");
        // A saved visibility of zero or below, including the unset default, falls back to 50.
        if (PlayerPrefs.GetFloat("ControlVisibility") <= 0)
        {
            VisibilitySlider.value = 50;
        }
        else
        {
            VisibilitySlider.value = PlayerPrefs.GetFloat("ControlVisibility");
        }

        // Each control image takes its alpha straight from the slider value, keeping its colour
        // channels.
        for (int i = 0; i < ControlImages.Length; i++)
        {
            Color colourchange = ControlImages[i].color;
            colourchange.a = VisibilitySlider.value;
            ControlImages[i].color = colourchange;

        }

        //add to count of restarts ad limit
        RestartCount = PlayerPrefs.GetInt("RestartCount");
        // Every load of this scene counts as one restart and is saved at once.
        RestartCount += 1;
        PlayerPrefs.SetInt("RestartCount", RestartCount);


        AdCount = PlayerPrefs.GetInt("AdCount");
        // Tiers: under 10 ads gives 5, 10 to 19 gives 7, 20 to 49 gives 10, 50 to 999 gives 15,
        // and 1000 or more gives 50.
        if (AdCount < 10)
        {
            AdLimit = 5;
        }
        else if (AdCount < 20 && AdCount >= 10)
        {
            AdLimit = 7;
        }
        else if (AdCount < 50 && AdCount >= 20)
        {
            AdLimit = 10;
        }
        else if (AdCount < 1000 && AdCount >= 50)
        {
            AdLimit = 15;
        }
        else if (AdCount >= 1000)
        {
            AdLimit = 50;
        }
        else
        {
            AdLimit = 5;
        }
        // A count already past the limit is reset without an ad; RestartScene shows the ad when
        // its count reaches the limit.
        if (RestartCount > AdLimit)
        {
            RestartCount = 0;
            PlayerPrefs.SetInt("RestartCount", RestartCount);
        }
        // Controller 0 shows scheme A, 2 shows C, and 1 or any other value shows B.
        if (PlayerPrefs.GetInt("Controller") == 1)
        {

            ControlB.SetActive(true);
            ControlA.SetActive(false);
            ControlC.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("Controller") == 0)
        {

            ControlB.SetActive(false);
            ControlA.SetActive(true);
            ControlC.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("Controller") == 2)
        {

            ControlB.SetActive(false);
            ControlA.SetActive(false);
            ControlC.SetActive(true);
        }
        else
        {
            ControlB.SetActive(true);
            ControlA.SetActive(false);
            ControlC.SetActive(false);
        }
        PauseMenu.SetActive(false);
        subMenu.SetActive(false);
        extend = false;
    }
    void Update()
    {

        //Pause Menu Showing The Values of the sliders as well as showing how the visibilty will effect the controls
        if (paused)
        {
            // Slider values show times 100 with no decimals, so 0.75 reads 75.
            MusicSliderValueText.text = (MusicSlider.value * 100f).ToString("f0");
            AudioEffectsSliderValueText.text = (AudioEffectsSlider.value * 100f).ToString("f0");
            VisibilitySliderValueText.text = (VisibilitySlider.value * 100f).ToString("f0");

            Color exampleLeftColour = ControlExampleImageL.color;
            Color exampleRightColour = ControlExampleImageR.color;

            exampleLeftColour.a = VisibilitySlider.value;
            exampleRightColour.a = VisibilitySlider.value;

            ControlExampleImageR.color = exampleRightColour;
            ControlExampleImageL.color = exampleLeftColour;
        }
    }

    //restart with ad splash
    public void RestartScene()
    {
        // Example with AdLimit 5 and a saved count of 3: this gives 4, no ad, and the reloaded
        // scene's Start saves 4; the next restart reaches 5, shows the ad, adds to AdCount and
        // resets the count to 0. Below the limit this increment is not saved, since Start adds one
        // on reload.
        RestartCount = PlayerPrefs.GetInt("RestartCount");
        RestartCount += 1;
        if (RestartCount >= AdLimit)
        {
            AdManager.ShowAd();
            AdCount += 1;
            RestartCount = 0;
            PlayerPrefs.SetInt("RestartCount", RestartCount);
            PlayerPrefs.SetInt("AdCount", AdCount);
        }
        // Time scale is restored before loading because pausing may have left it at 0.05.
        Time.timeScale = 1f;
        SceneManager.LoadScene("RunnerSceneDev");
    }

    //Return to the main menu and reset the timescale
    public void MainMenu()
    {
        // MainMenu and Garage load scenes by name directly, without the LoadingManager screen.
        Time.timeScale = 1f;
        SceneManager.LoadScene("MenuScene");
    }

    //to garage
    public void Garage()
    {
        Time.timeScale = 1f;
        SceneManager.LoadScene("CarLab");
    }


    public void ExtendMenu()
    {
        // Flips the submenu and keeps extend matching its visibility.
        if (extend)
        {
            subMenu.SetActive(false);
            extend = false;
        }
        else
        {
            subMenu.SetActive(true);
            extend = true;
        }
    }
    public void ExitG()
    {
        Application.Quit();
    }

    public void PauseControl()
    {
        if (!paused)
        {
            paused = true;
            // Pausing slows time to 0.05 rather than stopping it.
            Time.timeScale = 0.05f;
            PauseMenu.SetActive(true);
        }
        else if (paused)
        {
            paused = false;
            // Resuming reloads the saved scheme and reapplies it, which also saves the current
            // visibility.
            TypeSelected = PlayerPrefs.GetInt("Controller");
            ControlOptions();
            Time.timeScale = 1f;

            PlayerPrefs.SetFloat("MainMusic", MusicSlider.value);
            PlayerPrefs.SetFloat("AudioEffects", AudioEffectsSlider.value);
            PauseMenu.SetActive(false);
        }
    }

    public void ControlOptions()
    {
        // Cases 0, 1 and 2 show schemes A, B and C; any other value falls back to B and saves 1.
        switch (TypeSelected)
        {
            case 0:
                ControlA.SetActive(true);
                ControlB.SetActive(false);
                ControlC.SetActive(false);
                PlayerPrefs.SetInt("Controller", 0);
                break;
            case 1:
                ControlA.SetActive(false);
                ControlB.SetActive(true);
                ControlC.SetActive(false);
                PlayerPrefs.SetInt("Controller", 1);
                break;
            case 2:
                ControlA.SetActive(false);
                ControlB.SetActive(false);
                ControlC.SetActive(true);
                PlayerPrefs.SetInt("Controller", 2);
                break;
            default:
                ControlA.SetActive(false);
                ControlB.SetActive(true);
                ControlC.SetActive(false);
                PlayerPrefs.SetInt("Controller", 1);
                break;
        }
        for (int i = 0; i < ControlImages.Length; i++)
        {
            Color colourchange = ControlImages[i].color;
            colourchange.a = VisibilitySlider.value;
            ControlImages[i].color = colourchange;

        }
        PlayerPrefs.SetFloat("ControlVisibility", VisibilitySlider.value);
    }

    /// <summary>
    /// LoginUser is async, so the check right after it only passes when already signed in;
    /// otherwise the view waits for LoginUser's callback.
    /// </summary>
    public void Achievements()
    {
        LoginUser();
        if (Social.localUser.authenticated == true)
        {
            Social.ShowAchievementsUI();
        }
        else
        {
            afterLogin = Social.ShowAchievementsUI;
        }
    }
    /// <summary>
    /// Same flow as Achievements, with the leaderboard view held in afterLogin.
    /// </summary>
    public void LeaderBoard()
    {
        LoginUser();
        if (Social.localUser.authenticated == true)
        {
            Social.ShowLeaderboardUI();
        }
        else
        {
            afterLogin = Social.ShowLeaderboardUI;
        }
    }
    public void LoginUser()
    {

        // An authenticated user needs nothing here; otherwise Play Games is activated and
        // authentication runs asynchronously.
        if (Social.localUser.authenticated == true)
        {

        }
        else
        {
            PlayGamesPlatform.Activate();
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    string username = "Username: " + Social.localUser.userName +
                    "\nUser ID: " + Social.localUser.id +
                    "\nIsUnderage: " + Social.localUser.underage;

                    Debug.Log(username);
                    // Full progress on one achievement id is reported after every successful
                    // sign-in here.
                    Social.ReportProgress("CgkIi42LlP4TEAIQPQ", 100.0, (bool successach) =>
                     {
                         Debug.Log("ReportProgress: " + successach);
                     });
                    // The waiting view runs only on success, and afterLogin is cleared either way
                    // so a failed attempt cannot show it later.
                    afterLogin?.Invoke();
                }
                else
                {
                    Debug.Log("Authentication failed");
                }
                afterLogin = null;
            });
        }
    }
}
