using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using TMPro;

/// <summary>
/// Main menu: music volume, scene start, and Play Games sign-in with achievement and leaderboard
/// views.
/// </summary>
public class MainMenuManager : MonoBehaviour
{
    public GameObject SigninButton;
    public GameObject SigninSplash;
    public bool signedin;
    // Set by a press that has to sign in first; SignIn's callback runs it once the answer is in.
    System.Action afterSignIn;
    public GameObject OptionScreen;
    public Slider MainAudioSlider;
    AudioSource MainMenuMusic;

    /// <summary>
    /// SETTING GAMEOBJECTS ENSURE THAT THEY ARE SET NEXT TO THE SLIDERS
    /// </summary>


    public TextMeshProUGUI UserNameText;
    void Start()
    {
        MainMenuMusic = OptionScreen.GetComponent<AudioSource>();
        /// <summary>
        /// LOADING PLAYERPREFS SO THAT WHEN COMING INTO THE SCENE THE SLIDERS ARE THE SAME VALUE AS SAVED
        /// 
        MainAudioSlider.value = PlayerPrefs.GetFloat("MainMusic");
        /// </summary>
        MainMenuMusic.volume = MainAudioSlider.value;
        UserNameText.text = "Not Signed in";
        // Sign-in UI starts hidden; SignIn then shows the splash or the button depending on the
        // result.
        SigninButton.SetActive(false);
        SigninSplash.SetActive(false);
        signedin = false;
        SignIn();

    }

    /// <summary>
    /// Start the game by loading the next scene
    /// </summary>
    public void StartScene()
    {
        GetComponent<LoadingManager>().LoadLevel(2);
    }

    /// <summary>
    /// Exit the game
    /// </summary>
    public void QuitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// Save the settings to playerprefs
    /// </summary>
    public void SaveOptions()
    {
        PlayerPrefs.SetFloat("MainMusic", MainAudioSlider.value);

    }

    /// <summary>
    /// Signed out, the check waits for the async sign-in's answer, so a first press opens the
    /// achievements once the sign-in succeeds.
    /// </summary>
    public void ShowAchievements()
    {


        if (signedin == true)
        {

            if (Social.localUser.authenticated == true)
            {
                SigninSplash.SetActive(false);

                Social.ShowAchievementsUI();
                signedin = true;
            }
            else
            {
                UserNameText.text = "Sign In Failed";
                SigninSplash.SetActive(false);
                signedin = false;
            }
        }
        else
        {
            afterSignIn = () =>
            {
                if (Social.localUser.authenticated == true)
                {
                    SigninSplash.SetActive(false);

                    Social.ShowAchievementsUI();
                    signedin = true;
                }
                else
                {
                    UserNameText.text = "Sign In Failed";
                    SigninSplash.SetActive(false);
                    signedin = false;
                }
            };
            SignIn();
        }
    }

    public void ShowLeaderBoard()
    {

        if (signedin == true)
        {

            if (Social.localUser.authenticated == true)
            {
                SigninSplash.SetActive(false);

                Social.ShowLeaderboardUI();
                signedin = true;
            }
            else
            {
                UserNameText.text = "Sign In Failed";
                SigninSplash.SetActive(false);
                signedin = false;
            }
        }
        else
        {
            afterSignIn = () =>
            {
                if (Social.localUser.authenticated == true)
                {
                    SigninSplash.SetActive(false);

                    // This path opens one given leaderboard, while the signed-in path opens the
                    // general leaderboard view.
                    PlayGamesPlatform.Instance.ShowLeaderboardUI("CgkIi42LlP4TEAIQAw");
                    signedin = true;
                }
                else
                {
                    UserNameText.text = "Sign In Failed";
                    SigninSplash.SetActive(false);
                    signedin = false;
                }
            };
            SignIn();
        }
    }
    public void SignInCallback(bool success)
    {
        if (success)
        {
            Debug.Log("Signed in!");
            SigninSplash.SetActive(false);
            SigninButton.SetActive(false);
            signedin = true;
        }
        else
        {
            Debug.Log(" Sign-in failed...");
            SigninSplash.SetActive(false);
            SigninButton.SetActive(true);
            signedin = false;
        }
    }
    /// <summary>
    /// Shows a splash during async sign-in; the callback hides it and sets signedin, so signedin
    /// only turns true once authentication succeeds, then runs a press that waited on it.
    /// </summary>
    public void SignIn()
    {
        if (Social.localUser.authenticated == true)
        {

            SigninButton.SetActive(false);
            SigninSplash.SetActive(false);
            signedin = true;
            UserNameText.text = "Welcome Back " + Social.localUser.userName + " !";

        }
        else
        {
            signedin = false;
            SigninSplash.SetActive(true);
            UserNameText.text = "Please Wait....Attempting to Sign in";
            PlayGamesPlatform.Activate();
            Social.localUser.Authenticate((bool success) =>
            {
                SignInCallback(success);
                if (success)
                {
                    SigninButton.SetActive(false);
                    SigninSplash.SetActive(false);
                    signedin = true;
                    UserNameText.text = "Welcome Back " + Social.localUser.userName + " !";

                    Social.ReportProgress("CgkIi42LlP4TEAIQPQ", 100.0, (bool successach) =>
                     {
                         Debug.Log("ReportProgress: " + successach);
                     });
                }
                else
                {
                    SigninButton.SetActive(true);
                    SigninSplash.SetActive(false);
                    signedin = false;
                    UserNameText.text = "Sign In Failed";
                }
                afterSignIn?.Invoke();
                afterSignIn = null;
            });
        }
    }
}
