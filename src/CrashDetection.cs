using UnityEngine;

/// <summary>
/// Ends the run when the player falls below y -3 or touches a RoadBarrier trigger. Crashed guards
/// both paths, so the crash sequence and GameOver run once.
/// </summary>
public class CrashDetection : MonoBehaviour
{
    //Storing if Hit Bo0l
    public bool Crashed;
    //Storing Player , Camera Target , CrashFx , GameOverScreen , ControlUI 
    public GameObject PlayerCar;
    /// <summary>
    /// Unparented on crash so the camera stops following the car.
    /// </summary>
    public GameObject CamTarget;
    public GameObject CrashEffects;
    private GameObject CrashZone;
    public GameObject GameOverScreen;
    public GameObject ControlUI;
    public GameObject MusicObj;

    //Storing Camera Shaker reference
    public CameraShake CamShaker;
    //Storing Audio SourceR Reference
    private AudioSource CarEngineAudio;
    private AudioSource PlayMusic;
    private AudioSource GameOverMusic;
    private AudioSource CrashVolume;
    private AudioSource BoostVolume;
    // Start is called before the first frame update
    void Start()
    {
        // FindGameObjectWithTag skips inactive objects, so every tagged object must be active
        // here. This is why the game-over screen is found first and hidden only at the end.
        GameOverScreen = GameObject.FindGameObjectWithTag("GOScreen");
        ControlUI = GameObject.FindGameObjectWithTag("ControlUi");
        CamShaker = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraShake>();
        MusicObj = GameObject.FindGameObjectWithTag("Canvas");
        BoostVolume = GameObject.FindGameObjectWithTag("Boosteffects").GetComponent<AudioSource>();
        GameOverMusic = GameOverScreen.GetComponent<AudioSource>();
        GameOverMusic.volume = PlayerPrefs.GetFloat("MainMusic");
        // CrashEffects is still the inspector prefab here; a crash replaces it with the spawned
        // instance.
        CrashVolume = CrashEffects.GetComponent<AudioSource>();
        CrashZone = GameObject.FindGameObjectWithTag("CrashZone");

        // Assigning Control Ui Active
        ControlUI.SetActive(true);

        //Assigning Crashed to False
        Crashed = false;

        //Assigning Player Object to Reference
        PlayerCar = GameObject.FindGameObjectWithTag("Player");

        //Disabling the Gameoverscreen
        GameOverScreen.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

        // Checking the Players Position if it goes below Normal
        if (PlayerCar.transform.position.y < -3f && Crashed == false)
        {
            // Storing the Music Play
            PlayMusic = MusicObj.GetComponent<AudioSource>();

            //Assigning the Carengine
            CarEngineAudio = PlayerCar.GetComponent<AudioSource>();

            //Disabling the Control UI
            ControlUI.SetActive(false);

            //Assigning the Crashed fx to crashzone
            CrashEffects = Instantiate(CrashEffects , CrashZone.transform.position , CrashZone.transform.rotation);

            //Assigning the Crash Fx as Child
            CrashEffects.transform.parent = gameObject.transform;
           
            // Assigning Crashed to True 
            Crashed = true;

            // Unparenting the From the Player
            CamTarget.transform.parent = null;

            // Disabling the Players Controls
            PlayerCar.GetComponent<UnityStandardAssets.Vehicles.Car.CarUserControl>().SpeedAxis = 0;

            // Disabling the Car audio
            PlayerCar.GetComponent<UnityStandardAssets.Vehicles.Car.CarAudio>().enabled = false;

            //Stopping Car Engines
            CarEngineAudio.Stop();

            //Stopping Boost Volume
            BoostVolume.Stop();

            //Stopping MainMusic
            PlayMusic.Stop();

            // Waiting Afer 3 Secs to  Gameover
            Invoke("GameOver",3f);
        }

    }

   

    // Making a On Trigger functionality so that the player Crashes as it touches the Road Barrier
    private void OnTriggerEnter(Collider other)
    {
        // Unlike the fall path, this one also applies the saved effect volume and shakes the
        // camera.
        if(other.gameObject.CompareTag("RoadBarrier") && Crashed == false)
        {
            // Storing and Getting the Music Play and CarEngine
            PlayMusic = MusicObj.GetComponent<AudioSource>();
            // CrashVolume belongs to the prefab, so its volume is set before Instantiate for the
            // spawned copy to carry it.
            CarEngineAudio = PlayerCar.GetComponent<AudioSource>();

            //Disabling the Control UI
            ControlUI.SetActive(false);
            // Assigning Volumes
            CrashVolume.volume = PlayerPrefs.GetFloat("AudioEffects");
            GameOverMusic.volume = PlayerPrefs.GetFloat("MainMusic");

            //Assigning the Crashed fx to crashzone
            CrashEffects = Instantiate(CrashEffects, CrashZone.transform.position, CrashZone.transform.rotation);

            //Assigning the Crash Fx as Child
            CrashEffects.transform.parent = gameObject.transform;

            // Assigning Crashed to True 
            Crashed = true;

            // Unparenting the From the Player
            CamTarget.transform.parent = null;

            // Disabling the Players Controls
            PlayerCar.GetComponent<UnityStandardAssets.Vehicles.Car.CarUserControl>().SpeedAxis = 0;

            // Disabling the Car audio
            PlayerCar.GetComponent<UnityStandardAssets.Vehicles.Car.CarAudio>().enabled = false;

            //Stopping Car Engines
            CarEngineAudio.Stop();

            //Stopping Boost Volume
            BoostVolume.Stop();

            //Stopping MainMusic
            PlayMusic.Stop();

            // Waiting Afer 3 Secs to  Gameover
            Invoke("GameOver", 3f);

            //Calling Camera Shaker Function
            StartCoroutine(CamShaker.CamShake(0.05f , 0.4f));
        }
    }

    //Enabling the Game Over Screen
    void GameOver()
    { 
    
    // Called by Invoke three seconds after a crash. It only shows the screen; car audio and music
    // stay stopped.
    GameOverScreen.SetActive(true);
    }
}
