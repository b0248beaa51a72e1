// The game's three scenes, built in code as the engine would load them from scene files (which are not written):
// the objects the scripts take by tag or as fields, with those scripts on them and their inspector values. Art is
// blank objects and blank clips.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;

/// <summary>
/// Each builder runs inside Engine.Load while Awake is held back. Every field set here is therefore
/// in place before any script's Awake or Start reads it.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Names serve LoadScene and build indices serve LoadSceneAsync. Registering a name or
        // index again replaces the earlier entry.
        SceneManager.Register(1, "MenuScene", Menu);
        SceneManager.Register(2, "CarLab", Garage);
        SceneManager.Register(3, "RunnerSceneDev", Race);
    }

    static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged", bool active = true, float x = 0, float y = 0, float z = 0)
    {
        var g = new GameObject(name) { tag = tag };
        // The parent is set before localPosition, so x, y and z are relative to the parent.
        // Parenting keeps the old world position, which the next line then overwrites.
        g.transform.parent = parent?.transform;
        g.transform.localPosition = new Vector3(x, y, z);
        // While a scene is being built, the Wake inside SetActive(true) returns at once; Awake
        // comes after the builder finishes.
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// A new object of that name, holding just this component, optionally under a parent.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Obj(name, parent).AddComponent<T>();

    static AudioSource Audio(GameObject g, bool playing)
    {
        AudioSource source = g.AddComponent<AudioSource>();
        // Sets the flag directly, marking a source that counts as playing from the start even
        // though it has no clip.
        source.isPlaying = playing;
        return source;
    }

    static void LoadingScreen(GameObject owner)
    {
        LoadingManager loader = owner.AddComponent<LoadingManager>();
        // The screen starts hidden with its three tips hidden under it. The progress text and
        // slider are its children, so they are active only while the screen is.
        loader.LoadingScreen = Obj("LoadingScreen", active: false);
        loader.LoadingScreen.AddComponent<LoadingTips>().Tips = Enumerable.Range(1, 3).Select(i => Obj("Tip" + i, loader.LoadingScreen, active: false)).ToArray();
        loader.LoadProgressText = Add<TextMeshProUGUI>("LoadProgress", loader.LoadingScreen);
        loader.LoadSlider = Add<Slider>("LoadSlider", loader.LoadingScreen);
    }

    static void ControlTypes(GameObject parent)
    {
        GameObject dropDown = Obj("ControlTypeDropDown", parent);
        // The dropdown component and its script share one object. Both the menu's option screen
        // and the race's pause menu are built this way.
        dropDown.AddComponent<ControlTypeDropDown>().ControlDropDown = dropDown.AddComponent<TMP_Dropdown>();
    }

    static void Menu()
    {
        GameObject owner = Obj("MainMenu");
        MainMenuManager menu = owner.AddComponent<MainMenuManager>();
        LoadingScreen(owner);
        // The option screen starts active with its sound playing, and it holds the volume slider
        // and the control-type dropdown.
        menu.OptionScreen = Obj("OptionScreen");
        Audio(menu.OptionScreen, true);
        menu.MainAudioSlider = Add<Slider>("MainAudioSlider", menu.OptionScreen);
        ControlTypes(menu.OptionScreen);
        menu.SigninButton = Obj("SigninButton");
        menu.SigninSplash = Obj("SigninSplash");
        menu.UserNameText = Add<TextMeshProUGUI>("UserNameText");
        // Builds four banner objects, each with its section name and black and gold banner
        // children.
        foreach (string section in new[] { "FOX", "SPINE", "TSUNAMI", "TYPHOON" })
        {
            BannerSectionManager banner = Add<BannerSectionManager>("Banner" + section);
            banner.BannerSectionName = section;
            banner.BannerBlack = Obj("BlackBanner", banner.gameObject);
            banner.BannerGold = Obj("GoldBanner", banner.gameObject);
        }
    }

    static void Garage()
    {
        GameObject floor = Obj("Floor");
        // The floor's sound source starts stopped, while the music object's starts playing.
        Audio(floor, false);
        GarageMenu garage = floor.AddComponent<GarageMenu>();
        LoadingScreen(floor);
        // Eight car slots MoveDistance apart, so car 8 sits at the wrap X of -57.064.
        garage.MoveDistance = 8.152f;
        // Car i sits at x = (i - 1) * 8.152, so Car1 is at 0 and Car8 at 57.064. LockGlass[i - 1]
        // is a child of Car i and moves with it.
        garage.LockGlass = Enumerable.Range(1, 8).Select(i => Obj("LockGlass" + i, Obj("Car" + i, floor, x: (i - 1) * 8.152f))).ToArray();
        garage.MusicObject = Obj("MusicObject");
        Audio(garage.MusicObject, true);
        garage.NextButton = Obj("NextButton");
        garage.SigninButton = Obj("SigninButton");
        garage.CarName = Add<TextMeshProUGUI>("CarName");
        garage.SpeedSlider = Add<Slider>("SpeedSlider");
        garage.AccSlider = Add<Slider>("AccSlider");
        garage.HandlingSlider = Add<Slider>("HandlingSlider");
    }

    static void Race()
    {
        // The main camera starts on and the chase camera off, each at its own offset behind the
        // origin.
        GameObject mainCamera = Obj("MainCamera", tag: "MainCamera", y: 3, z: -8);
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<CameraShake>();
        Obj("ChaseCamera", tag: "ChaseCamera", y: 1, z: -4).AddComponent<Camera>().enabled = false;

        GameObject canvas = Obj("Canvas", tag: "Canvas");
        Audio(canvas, false);
        // Three blank clips named Song1 to Song3, while the canvas's own sound source starts
        // stopped.
        canvas.AddComponent<MusicController>().Song = Enumerable.Range(1, 3).Select(i => new AudioClip("Song" + i)).ToArray();
        MenuManager menu = canvas.AddComponent<MenuManager>();
        menu.PauseMenu = Obj("PauseMenu", canvas);
        menu.MusicSlider = Add<Slider>("MusicSlider", menu.PauseMenu);
        menu.AudioEffectsSlider = Add<Slider>("AudioEffectsSlider", menu.PauseMenu);
        menu.VisibilitySlider = Add<Slider>("VisibilitySlider", menu.PauseMenu);
        menu.MusicSliderValueText = Add<TextMeshProUGUI>("MusicValue", menu.PauseMenu);
        menu.AudioEffectsSliderValueText = Add<TextMeshProUGUI>("AudioEffectsValue", menu.PauseMenu);
        menu.VisibilitySliderValueText = Add<TextMeshProUGUI>("VisibilityValue", menu.PauseMenu);
        ControlTypes(menu.PauseMenu);
        menu.ControlExampleImageL = Add<Image>("ExampleControlLeft", menu.PauseMenu);
        menu.ControlExampleImageR = Add<Image>("ExampleControlRight", menu.PauseMenu);
        // Every pause-menu widget is a child of PauseMenu, so hiding that object hides them all.
        menu.subMenu = Obj("SubMenu", menu.PauseMenu);

        GameObject controls = Obj("Controls", tag: "ControlUi");
        menu.ControlA = Obj("ControlA", controls);
        menu.ControlB = Obj("ControlB", controls);
        menu.ControlC = Obj("ControlC", controls);
        // ControlImages keeps the order A, B, C, and each Image sits on its own control object.
        menu.ControlImages = new[] { menu.ControlA, menu.ControlB, menu.ControlC }.Select(c => c.AddComponent<Image>()).ToArray();
        Add<ControlRef>("BoostButton", controls);

        // Scripts look these up by tag. The game-over screen's sound starts stopped and the boost
        // effects' sound starts playing.
        Audio(Obj("GameOverScreen", tag: "GOScreen"), false);
        Audio(Obj("BoostEffects", tag: "Boosteffects"), true);
        Obj("CrashZone", tag: "CrashZone", y: 1, z: 2);

        GameObject crashEffects = Obj("CrashEffects");
        Audio(crashEffects, true);
        // Taken out of the scene as a prefab after it is built, and all eight cars share this one
        // prefab.
        crashEffects.AsPrefab();
        // Instantiate repoints only references to objects inside the copy. A copied car's
        // CrashEffects therefore still names this prefab, while its CamTarget is the copy's own
        // child.
        Obj("CarChosen").AddComponent<CarChosen>().Cars = Enumerable.Range(1, 8).Select(i => Car("Car" + i, crashEffects)).ToArray();

        Generator generator = Add<Generator>("Generator");
        generator.OriginalGenPosition = 100;
        // Fourteen blank zone prefabs, with the generator's start value set to 100.
        generator.Zone = Enumerable.Range(1, 14).Select(i => Obj("Zone" + i).AsPrefab()).ToArray();

        EventRandomizer birds = Add<EventRandomizer>("BirdEvent");
        // The flock starts hidden at (-30, 20, 150). Its birds sit 3, 6 and 9 to the right, at
        // world x -27, -24 and -21, and wake when the flock is shown.
        birds.EventObject = Obj("Flock", active: false, x: -30, y: 20, z: 150);
        for (int i = 1; i <= 3; i++)
        {
            GameObject bird = Obj("Bird" + i, birds.EventObject, x: i * 3);
            bird.AddComponent<Rigidbody>();
            bird.AddComponent<BirdFlight>().speed = 5;
        }

        GameObject rock = Obj("LavaRock");
        rock.AddComponent<Rigidbody>();
        rock.AddComponent<LavaRock>();
        MultiSpawn lava = Add<MultiSpawn>("LavaSpawner");
        // The spawner is moved before its points are added, so the points land at world x 40 and z
        // 280, 300 and 320.
        lava.transform.position = new Vector3(40, 0, 300);
        // The rock, with its Rigidbody and LavaRock, leaves the scene here as the spawner's
        // prefab.
        lava.SpawnObject = rock.AsPrefab();
        lava.SpawnPoint1 = Obj("SpawnPoint1", lava.gameObject, z: -20);
        lava.SpawnPoint2 = Obj("SpawnPoint2", lava.gameObject);
        lava.SpawnPoint3 = Obj("SpawnPoint3", lava.gameObject, z: 20);
        // Delays of 1, 1.5 and 2 seconds for spawn points 1, 2 and 3.
        lava.delayTimeSP1O = 1;
        lava.delayTimeSP2O = 1.5f;
        lava.delayTimeSP3O = 2;

        GameObject fadeText = Obj("FadeText");
        fadeText.AddComponent<TextMeshProUGUI>();
        fadeText.AddComponent<Fader>();
        Add<Rotater>("Windmill").RotateSpeedY = 90;
        GameObject flag = Obj("Flag");
        flag.AddComponent<Animator>();
        flag.AddComponent<AnimationRandomizer>().AniRand = 2;
        MaterialColourShift grass = Add<MaterialColourShift>("Grass");
        // A fresh material whose colour is all zeros until a script sets it.
        grass.GreenMaterial1 = new Material();
        grass.GreenMaterial1StartColour = new Color(0, 0.4f, 0, 1);
        grass.GreenMaterial1EndColour = new Color(0.4f, 1, 0, 1);
        grass.Speed = 2;
    }

    static GameObject Car(string name, GameObject crashEffects)
    {
        // Each car is tagged Player and placed at the origin, with a Rigidbody, the car scripts, a
        // playing sound, a camera switch and crash detection.
        GameObject car = Obj(name, tag: "Player");
        car.AddComponent<Rigidbody>();
        car.AddComponent<CarController>();
        car.AddComponent<CarUserControl>();
        car.AddComponent<CarAudio>();
        Audio(car, true);
        car.AddComponent<CameraSwitch>();
        CrashDetection crash = car.AddComponent<CrashDetection>();
        // The camera target sits 2 up and 6 behind the car, as a child so it follows the car's
        // position.
        crash.CamTarget = Obj("CamTarget", car, y: 2, z: -6);
        crash.CrashEffects = crashEffects;
        // Returned as a prefab, so none of the eight cars is in the scene until it is copied.
        return car.AsPrefab();
    }
}
