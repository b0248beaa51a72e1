/*
 * Drives the car-selection garage: left and right presses step a selected car index through eight
 * cars with wraparound, shift the floor's target x, and refresh the name, stat sliders and Next
 * button, while Update glides the floor toward that target. On start it signs in to Google Play
 * Games through Unity's Social API. A successful sign-in loads achievement states, which
 * AchievementCycle copies into the Achieved slots; UnlockCars then hides lock overlays using those
 * slots or saved PlayerPrefs flags. StartGame and ReturntoMain save the selected car and hand
 * scene loading to the LoadingManager on the same object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using TMPro;

public class GarageMenu : MonoBehaviour
{
    /// <summary>
    /// Target x of the floor; Update eases the real position toward it, and the move methods shift
    /// or reset it.
    /// </summary>
    public float NewFloorPositionX;

    /// <summary>
    /// Selected car, 1 to 8; CarStats reads LockGlass[CarNumber - 1], so a value outside that range
    /// breaks the lookup.
    /// </summary>
    public int CarNumber;
    private AudioSource buttonsound;

    private AudioSource MainMusic;
    public GameObject MusicObject;
    /// <summary>
    /// Lock overlays per car, index 0 for car 1; a hidden overlay means the car is selectable, and
    /// CarStats needs at least eight entries.
    /// </summary>
    public GameObject[] LockGlass;
    public GameObject NextButton;
    public GameObject SigninButton;
    /// <summary>
    /// Nineteen achievement slots holding "True", "False" or null; UnlockCars counts only "True" as
    /// earned.
    /// </summary>
    private string[] Achieved = new string[19];
    public TextMeshProUGUI CarName;
    public Slider SpeedSlider;
    public Slider AccSlider;
    public Slider HandlingSlider;
    public float speed;
    public float smoothTime;
    public float MoveDistance = 0.01f;
    private Vector3 velocity = Vector3.zero;
    /// <summary>
    /// Start overrides the inspector's speed and smoothTime, and seeds the target with the current
    /// x so the floor stays put until a press.
    /// </summary>
    void Start()
    {
        MainMusic=MusicObject.GetComponent<AudioSource>();
        buttonsound=gameObject.GetComponent<AudioSource>();
        MainMusic.volume=PlayerPrefs.GetFloat("MainMusic");
    CarNumber = 1;
        speed = 20f;
        smoothTime = 0.3f;
        NewFloorPositionX = transform.position.x;

        // The first car's overlay is always hidden, so car 1 never needs an unlock.
        LockGlass[0].SetActive(false);
        SignIn();
    }

 void Update()
        {
            Vector3 targetPos = new Vector3(
                NewFloorPositionX,
                transform.position.y,
                transform.position.z
            );

            // SmoothDamp eases only x toward NewFloorPositionX over roughly smoothTime seconds;
            // velocity must persist between frames or the easing restarts each frame.
            transform.position = Vector3.SmoothDamp(
                transform.position,
                targetPos,
                ref velocity,
                smoothTime
            );
        }

    /// <summary>
    /// Steps to the previous car and raises the target by MoveDistance; from car 1 it wraps to car
    /// 8 and jumps the target to the fixed x of -57.064. Example: car 3 becomes car 2 and the
    /// target grows by MoveDistance.
    /// </summary>
    public void MoveFloorLeft()
    {
        buttonsound.Play();
        NewFloorPositionX = NewFloorPositionX + MoveDistance;

        if (CarNumber == 1)
        {
            CarNumber = 8;
            NewFloorPositionX = -57.064f;
        }
        else
        {
            CarNumber = CarNumber - 1;
        }

        CarStats();
    }

    /// <summary>
    /// Mirror of MoveFloorLeft: the target drops by MoveDistance per step, and from car 8 it wraps
    /// to car 1 with the target reset to x 0.
    /// </summary>
    public void MoveFloorRight()
    {
        buttonsound.Play();
        NewFloorPositionX = NewFloorPositionX - MoveDistance;

        if (CarNumber == 8)
        {
            CarNumber = 1;
            NewFloorPositionX = 0f;
        }
        else
        {
            CarNumber = CarNumber + 1;
        }

        CarStats();
    }

    /// <summary>
    /// Refreshes the Next button and the name and stat sliders for CarNumber; the default case
    /// repeats car 1's values.
    /// </summary>
    public void CarStats()
    {

        // Next shows only when the selected car's overlay is hidden, that is when the car is
        // unlocked.
        if (LockGlass[CarNumber - 1].activeInHierarchy == false)
        {
            NextButton.SetActive(true);
        }
        else
        {
            NextButton.SetActive(false);
        }


        switch (CarNumber)
        {
            case 8:
                CarName.text = "HYPHORIAN - XR";
                SpeedSlider.value = 10f;
                AccSlider.value = 10f;
                HandlingSlider.value = 10f;
                break;
            case 7:
                CarName.text = "RIVAL-R";
                SpeedSlider.value = 9f;
                AccSlider.value = 8f;
                HandlingSlider.value = 7f;
                break;
            case 6:
                CarName.text = "PRIMERO";
                SpeedSlider.value = 6f;
                AccSlider.value = 9f;
                HandlingSlider.value = 6f;
                break;
            case 5:
                CarName.text = "TARHEAD";
                SpeedSlider.value = 5f;
                AccSlider.value = 10f;
                HandlingSlider.value = 7f;
                break;
            case 4:
                CarName.text = "BOLSTER";
                SpeedSlider.value = 4f;
                AccSlider.value = 6f;
                HandlingSlider.value = 9f;
                break;
            case 3:
                CarName.text = "CASAWA";
                SpeedSlider.value = 7f;
                AccSlider.value = 7f;
                HandlingSlider.value = 6f;
                break;
            case 2:
                CarName.text = "HAMMERHEAD";
                SpeedSlider.value = 8f;
                AccSlider.value = 8f;
                HandlingSlider.value = 4f;
                break;
            case 1:
                CarName.text = "HYPHORIAN";
                SpeedSlider.value = 6f;
                AccSlider.value = 8f;
                HandlingSlider.value = 7f;
                break;
            default:
                CarName.text = "HYPHORIAN";
                SpeedSlider.value = 6f;
                AccSlider.value = 8f;
                HandlingSlider.value = 7f;
                break;
        }

    }

    /// <summary>
    /// Saves the mode string that Generator reads as GameMode and compares with Easy, Medium, Hard
    /// and Extreme, plus the selected car, then loads scene index 3 through the LoadingManager that
    /// must sit on this object.
    /// </summary>
    public void StartGame(string Mode)
    {
        PlayerPrefs.SetString("GameMode", Mode);
        PlayerPrefs.SetInt("SelectedCar", CarNumber);
        GetComponent<LoadingManager>().LoadLevel(3);
    }

    /// <summary>
    /// Keeps the selection saved before returning to scene index 1.
    /// </summary>
    public void ReturntoMain()
    {
        PlayerPrefs.SetInt("SelectedCar", CarNumber);
        GetComponent<LoadingManager>().LoadLevel(1);
    }


    /// <summary>
    /// Signed in, car 2's overlay and the sign-in button are hidden and achievement states are
    /// fetched; signed out, car 2 stays locked and only saved flags can unlock cars.
    /// </summary>
    public void LoadAchievements()
    {
        Debug.Log("LoadAchievements");
        if (Social.localUser.authenticated == true)
        {
            LockGlass[1].SetActive(false);
            SigninButton.SetActive(false);
            AchievementCycle();
        }

        else
        {
            SigninButton.SetActive(true);
            LockGlass[1].SetActive(true);
            UnlockCars();
        }
    }


    /// <summary>
    /// Each of cars 3 to 8 unlocks when its achievement slot reads "True" or its PlayerPrefs flag
    /// already equals 5, and the flag is then written as 5 so the unlock survives later signed-out
    /// visits. Example: slot 16 earned once stores CASAWA as 5, and a later offline visit still
    /// hides LockGlass[2].
    /// </summary>
    public void UnlockCars()
    {
        Debug.Log("UnlockCars");
        if (Achieved[16] == "True" || PlayerPrefs.GetFloat("CASAWA") == 5f)
        {
            LockGlass[2].SetActive(false);
            PlayerPrefs.SetFloat("CASAWA", 5f);
        }
        if (Achieved[2] == "True" || PlayerPrefs.GetFloat("BOLSTER") == 5f)
        {
            LockGlass[3].SetActive(false);
            PlayerPrefs.SetFloat("BOLSTER", 5f);
        }
        if (Achieved[8] == "True" || PlayerPrefs.GetFloat("TARHEAD") == 5f)
        {
            LockGlass[4].SetActive(false);
            PlayerPrefs.SetFloat("TARHEAD", 5f);
        }
        if (Achieved[11] == "True" || PlayerPrefs.GetFloat("PRIMERO") == 5f)
        {
            LockGlass[5].SetActive(false);
            PlayerPrefs.SetFloat("PRIMERO", 5f);
        }
        if (Achieved[13] == "True" || PlayerPrefs.GetFloat("RIVALR") == 5f)
        {
            LockGlass[6].SetActive(false);
            PlayerPrefs.SetFloat("RIVALR", 5f);
        }
        if (Achieved[18] == "True" || PlayerPrefs.GetFloat("XR") == 5f)
        {
            LockGlass[7].SetActive(false);
            PlayerPrefs.SetFloat("XR", 5f);
        }
        // Slots 0 to 16 are also saved as 5 under further keys that this class never reads back;
        // slots 2 and 8 feed both a car unlock above and one of these keys.
        if(Achieved[0]=="True"){
            PlayerPrefs.SetFloat("FOX", 5f);
        }
        if(Achieved[1]=="True"){
            PlayerPrefs.SetFloat("SPINE", 5f);
        }
        if(Achieved[2]=="True"){
            PlayerPrefs.SetFloat("TSUNAMI", 5f);
        }
        if(Achieved[3]=="True"){
            PlayerPrefs.SetFloat("BOW", 5f);
        }
        if(Achieved[4]=="True"){
            PlayerPrefs.SetFloat("ARCH", 5f);
        }
        if(Achieved[5]=="True"){
            PlayerPrefs.SetFloat("POLECATE", 5f);
        }
        if(Achieved[6]=="True"){
            PlayerPrefs.SetFloat("ORCA", 5f);
        }
        if(Achieved[7]=="True"){
            PlayerPrefs.SetFloat("MAMBA", 5f);
        }
        if(Achieved[8]=="True"){
            PlayerPrefs.SetFloat("SPECTRE", 5f);
        }
        if(Achieved[9]=="True"){
            PlayerPrefs.SetFloat("KOMODO", 5f);
        }
        if(Achieved[10]=="True"){
            PlayerPrefs.SetFloat("GRINDER", 5f);
        }
        if(Achieved[11]=="True"){
            PlayerPrefs.SetFloat("AXE", 5f);
        }
        if(Achieved[12]=="True"){
            PlayerPrefs.SetFloat("PYTHON", 5f);
        }
        if(Achieved[13]=="True"){
            PlayerPrefs.SetFloat("KRAKEN", 5f);
        }
        if(Achieved[14]=="True"){
            PlayerPrefs.SetFloat("TURBINE", 5f);
        }
        if(Achieved[15]=="True"){
            PlayerPrefs.SetFloat("CYCLONE", 5f);
        }
        if(Achieved[16]=="True"){

            PlayerPrefs.SetFloat("TYPHOON", 5f);
        }
        
        // Refreshes the Next button, since an unlock may have hidden the current car's overlay.
        CarStats();

    }

    /// <summary>
    /// Loads achievement states asynchronously and maps each known id to a fixed slot; UnlockCars
    /// runs only inside the callback, once the load answers.
    /// </summary>
    public void AchievementCycle()
    {
        Debug.Log("AchievementCycle");
        Social.LoadAchievements(achievements =>
        {
            // With no achievements returned, Achieved keeps its previous values; the unlock pass
            // below still runs, so saved flags open their cars.
            if (achievements.Length > 0)
            {
               // A fresh array means ids missing from this answer leave their slots null, which
               // UnlockCars treats as not earned.
               Achieved=new string[19];
               
// Each known id writes its fixed slot, and any other id is ignored; completed is a bool, so
// appending string.Empty yields "True" or "False".
foreach (IAchievement achievement in achievements)
{
    if (achievement.id == "CgkIi42LlP4TEAIQCA")
    {
        Achieved[0] = achievement.completed+string.Empty;
    }
    if (achievement.id == "CgkIi42LlP4TEAIQCw")
    {
        Achieved[1] = achievement.completed + string.Empty;
    }
    if (achievement.id == "CgkIi42LlP4TEAIQDg")
    {
        Achieved[2] = achievement.completed + string.Empty;
    }
    if (achievement.id == "CgkIi42LlP4TEAIQEQ")
    {
        Achieved[3] = achievement.completed + string.Empty;
    }
    if (achievement.id == "CgkIi42LlP4TEAIQFA")
    {
        Achieved[4] = achievement.completed + string.Empty;
    }
    if (achievement.id == "CgkIi42LlP4TEAIQFw")
    {
        Achieved[5] = achievement.completed + string.Empty;
    }
    if (achievement.id == "CgkIi42LlP4TEAIQGg")
    {
        Achieved[6] = achievement.completed + string.Empty;
    }
    if (achievement.id == "CgkIi42LlP4TEAIQHQ")
    {
        Achieved[7] = achievement.completed + string.Empty;
    }
    if (achievement.id == "CgkIi42LlP4TEAIQIA")
    {
        Achieved[8] = achievement.completed + string.Empty;
    }
    if (achievement.id == "CgkIi42LlP4TEAIQIw")
    {
        Achieved[9] = achievement.completed + string.Empty;
    }
    if (achievement.id == "CgkIi42LlP4TEAIQJg")
    {
        Achieved[10] = achievement.completed + string.Empty;
    }
    if (achievement.id == "CgkIi42LlP4TEAIQKQ")
    {
        Achieved[11] = achievement.completed + string.Empty;
    }
    if (achievement.id == "CgkIi42LlP4TEAIQLA")
    {
        Achieved[12] = achievement.completed + string.Empty;
    }
    if (achievement.id == "CgkIi42LlP4TEAIQLw")
    {
        Achieved[13] = achievement.completed + string.Empty;
    }
    if (achievement.id == "CgkIi42LlP4TEAIQMg")
    {
        Achieved[14] = achievement.completed + string.Empty;
    }
    if (achievement.id == "CgkIi42LlP4TEAIQNQ")
    {
        Achieved[15] = achievement.completed + string.Empty;
    }
    if (achievement.id == "CgkIi42LlP4TEAIQOA")
    {
        Achieved[16] = achievement.completed+ string.Empty;
    }
    if (achievement.id == "CgkIi42LlP4TEAIQOQ")
    {
        Achieved[17] = achievement.completed + string.Empty;
    }
    if (achievement.id == "CgkIi42LlP4TEAIQPA")
    {
        Achieved[18] =   achievement.completed+ string.Empty;
    }
}

            }
            UnlockCars();
        });
    }

    /// <summary>
    /// When already authenticated it goes straight to LoadAchievements; otherwise
    /// PlayGamesPlatform.Activate makes Google Play Games the Social platform before Authenticate,
    /// whose callback picks the unlock path.
    /// </summary>
    public void SignIn()
    {
        Debug.Log("SignIn");
        if (Social.localUser.authenticated == true)
        {
            SigninButton.SetActive(false);
            LoadAchievements();
        }
        else
        {
            PlayGamesPlatform.Activate();

            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    SigninButton.SetActive(false);

                    // Success mirrors LoadAchievements' signed-in branch, which then rechecks
                    // authentication and starts AchievementCycle, while full progress is reported
                    // for one achievement id.
                    LockGlass[1].SetActive(false);

                    LoadAchievements();
                    Social.ReportProgress("CgkIi42LlP4TEAIQPQ", 100.0, (bool successach) =>
                    {
                        Debug.Log("ReportProgress: " + successach);
                    });
                }
                else
                {
                    Debug.Log("Authentication failed");
                    SigninButton.SetActive(true);

                    // On failure only saved PlayerPrefs flags can unlock cars.
                    UnlockCars();
                }
            });
        }
    }
}
