// The start: plays the Unity player's part for the scripts of src/ on the stand-ins of stubs/. It
// builds the three scenes in code (0 main menu, 1 level selection, 2 game), loads scene 0 and runs
// the commands typed on its input. Art and sounds are blank placeholders, named only.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using EVP;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    // The optional argument names the file that keeps PlayerPrefs between runs.
    public static void Main(string[] args)
    {
        // The prefs file is the first argument, or null when none is given; Boot has to run before
        // Run so that a scene exists for the first command to act on.
        Boot(args.Length > 0 ? args[0] : null);
        Run(Console.In);
    }

    public static void Boot(string prefsFile)
    {
        PlayerPrefs.Open(prefsFile);
        SceneManager.builders = new Action[] { MainMenuScene, LevelSelectionScene, GameScene };
        SceneManager.LoadScene(0);
        SceneManager.EndFrame();
    }

    // Prints and runs each line until the input ends or Application.Quit is called.
    public static void Run(TextReader input)
    {
        bool quit = false;
        // The lambda captures the local flag, and the handler is removed after the loop, so
        // repeated calls (one per Play in the tests) do not pile handlers onto the static event.
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        // quit is checked before each read, so once a command quits, the rest of the input is left
        // unread; Exit_prompt relies on this.
        for (string line; !quit && (line = input.ReadLine()) != null; )
        {
            // The echo puts each command in the transcript above whatever it printed.
            Console.WriteLine("> " + line);
            Do(line);
        }
        Application.quitting -= onQuit;
    }

    /// <summary>
    /// Dispatch depends on the first word and the word count. A line that fits no branch prints
    /// "unknown command", including a known command with the wrong count or a number that does not
    /// parse. wait turns seconds into fixed 0.02 s frames, rounded: wait 0.1 runs 5 frames, wait 65
    /// runs 3250 and wait 0.01 runs none. tilt sets only the x of Input.acceleration. wheel sets
    /// the angle of the first SteeringWheel. video completes the rewarded video that
    /// ConsoliAds.Instance has on screen, if there is one.
    /// </summary>
    public static void Do(string line)
    {
        // Everything from the first '#' on is dropped. The pattern then takes either a
        // double-quoted run, keeping only its inside, or any run of non-space characters. Example:
        // touch "Off Road Transporter Jeep" Pickup gives three words: touch, Off Road Transporter
        // Jeep and Pickup.
        string[] w = Regex.Matches(line.Split('#')[0], "\"([^\"]*)\"|\\S+").Cast<Match>()
            .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
        // Blank or comment-only lines return here, before EndFrame, so they end no frame.
        if (w.Length == 0) return;
        // Both lookups use GameObject.Find, which in Unity sees only active objects; that is why
        // the error below says "no active object".
        GameObject target = w.Length > 1 ? GameObject.Find(w[1]) : null;
        GameObject other = w.Length > 2 ? GameObject.Find(w[2]) : null;
        float number;
        // This is null outside the game scene, where only GameController carries a SteeringWheel;
        // a wheel command there falls through to "unknown command".
        SteeringWheel wheel = UnityEngine.Object.FindObjectsOfType<SteeringWheel>().FirstOrDefault();
        // A found target takes priority: press sends the third word as a message name to it. When
        // the target is missing, the error branch names the second word. For touch, when the
        // target exists but the other object is missing, it names the third word.
        if (w[0] == "press" && w.Length > 2 && target)
        {
            int whole;
            // A fourth word that parses as an int is sent as an int, otherwise as the string; with
            // no fourth word the message carries null. Example: press LevelSelection selectLevels
            // 4 sends selectLevels with the int 4.
            target.SendMessage(w[2], w.Length < 4 ? null : int.TryParse(w[3], out whole) ? (object)whole : w[3]);
        }
        else if (w[0] == "touch" && w.Length == 3 && target && other)
            Touch(target, other);
        else if ((w[0] == "press" || w[0] == "touch") && w.Length > 2)
            Console.WriteLine("no active object named " + (target ? w[2] : w[1]));
        else if (w[0] == "wait" && w.Length == 2 && Number(w[1], out number))
            for (int i = (int)Math.Round(number / 0.02f); i > 0; i--)
                SceneManager.Frame(0.02f);
        else if (w[0] == "tilt" && w.Length == 2 && Number(w[1], out number))
            Input.acceleration = new Vector3(number, 0, 0);
        else if (w[0] == "wheel" && w.Length == 2 && Number(w[1], out number) && wheel)
            wheel.wheelAngle = number;
        else if (w[0] == "video")
            ConsoliAds.Instance.RewardedVideoWatched();
        else if (w[0] == "show" && w.Length == 2)
            Show(w[1]);
        else
            Console.WriteLine("unknown command: " + line);
        // Every command that reaches this point ends a frame, whether it was handled, refused or
        // unknown.
        SceneManager.EndFrame();
    }

    static bool Number(string text, out float value)
    {
        // Invariant culture keeps "0.3" meaning three tenths on any locale; NumberStyles.Float
        // also allows a sign and an exponent.
        return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    // One physics step of contact; physics stands still while play is frozen.
    static void Touch(GameObject target, GameObject other)
    {
        // Touches sent while a dialog holds timeScale at 0 are dropped, so further crashes after
        // death leave health where it stood.
        if (Time.timeScale == 0) return;
        // The kind of contact depends only on other. A trigger collider gives the trigger pair;
        // anything else gives a collision, including an object with no Collider. Messages go only
        // to target, never to other. Example: touch Truck Wall is a collision with an untagged
        // wall, and touch Truck OnePark enters a zone.
        Collider collider = other.GetComponent<Collider>();
        if (collider && collider.isTrigger)
        {
            // Enter and Stay arrive in the same step, so a script that reacts to either one sees
            // the contact; DontRequireReceiver keeps objects without a handler silent.
            target.SendMessage("OnTriggerEnter", collider, SendMessageOptions.DontRequireReceiver);
            target.SendMessage("OnTriggerStay", collider, SendMessageOptions.DontRequireReceiver);
        }
        else
            target.SendMessage("OnCollisionEnter", new Collision { gameObject = other }, SendMessageOptions.DontRequireReceiver);
    }

    // Whether the object is active, and its components' public fields.
    static void Show(string name)
    {
        // Named is used rather than Find so that inactive objects, such as closed dialogs, can be
        // inspected too.
        GameObject shown = Named(name);
        if (!shown)
        {
            Console.WriteLine("no object named " + name);
            return;
        }
        // This uses activeInHierarchy, so a child of an inactive parent reports inactive even when
        // its own flag is set.
        Console.WriteLine(name + ": " + (shown.activeInHierarchy ? "active" : "inactive"));
        // Each component prints its type name, "(disabled)" when it is a Behaviour that is
        // switched off, and every public field, static ones included, formatted through Format.
        foreach (Component c in shown.GetComponents())
            Console.WriteLine("  " + c.GetType().Name + (c is Behaviour && !((Behaviour)c).enabled ? " (disabled)" : "") + ": " + string.Join(", ",
                c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).Select(f => f.Name + " " + Format(f.GetValue(c)))));
    }

    static string Format(object value)
    {
        // The Component check comes before the UnityEngine.Object check because components are
        // Unity objects too; this way a field holding a component shows its GameObject's name.
        if (value is Component) return ((Component)value).gameObject.name;
        if (value is UnityEngine.Object) return ((UnityEngine.Object)value).name;
        // Strings are excluded because a string would otherwise print as a list of its characters;
        // other sequences recurse, so an array of GameObjects prints as [Lock 0, Lock 1, ...].
        if (value is IEnumerable && !(value is string)) return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Format)) + "]";
        return value == null ? "null" : value.ToString();
    }

    // Any object of the scene by name, the active one first.
    public static GameObject Named(string name)
    {
        // Sorting on !activeInHierarchy puts active objects (false) before inactive ones (true),
        // and the sort is stable, so equals keep the order of SceneManager.objects. The result is
        // null when no object has the name.
        return SceneManager.objects.Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).FirstOrDefault();
    }

    static GameObject Make(string name, GameObject parent = null, string tag = "Untagged", bool active = true)
    {
        // The default tag is "Untagged", which Collision_Health counts as a hit, unlike Road.
        GameObject made = new GameObject(name) { tag = tag };
        if (parent) made.transform.parent = parent.transform;
        // SetActive comes last, after parenting. A child left active under an inactive parent,
        // such as the toggles under Settings, still counts as inactive in the hierarchy until the
        // parent shows.
        made.SetActive(active);
        return made;
    }

    static Text MakeText(string name, GameObject parent) { return Make(name, parent).AddComponent<Text>(); }

    static Button MakeButton(string name, GameObject parent) { return Make(name, parent).AddComponent<Button>(); }

    static AudioClip Clip(string name) { return new AudioClip { name = name }; }

    /// <summary>
    /// Each zone is a trigger, so Touch delivers OnTriggerEnter and OnTriggerStay to whatever
    /// touches it; its tag is what separates pickup, destination and parking zones.
    /// </summary>
    static GameObject Zone(string name, string tag, GameObject parent, bool active = true)
    {
        GameObject zone = Make(name, parent, tag, active);
        zone.AddComponent<Collider>().isTrigger = true;
        return zone;
    }

    static GameObject MainCamera()
    {
        // Every scene builds its own camera with this tag and an AudioSource; the tests read the
        // last clip played from that AudioSource.
        GameObject camera = Make("Main Camera", null, "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        return camera;
    }

    /// <summary>
    /// ExitScreen and Settings start inactive, and the sound, buttons, steering and tilt toggles
    /// hang under Settings.
    /// </summary>
    static void MainMenuScene()
    {
        MainCamera();
        MainMenu menu = Make("MainMenu").AddComponent<MainMenu>();
        menu.exit_Screen = Make("ExitScreen", null, active: false);
        menu.settings = Make("Settings", null, active: false);
        menu.button_sound = Clip("button");
        menu.on_button = Make("SoundOn");
        menu.off_button = Make("SoundOff");
        menu.sound_on_button = Make("SettingsSoundOn", menu.settings);
        menu.sound_off_button = Make("SettingsSoundOff", menu.settings);
        menu.turn_buttons_on = Make("ButtonsOn", menu.settings);
        menu.turn_buttons_p = Make("ButtonsPicked", menu.settings);
        menu.steering_on = Make("SteeringOn", menu.settings);
        menu.steering_p = Make("SteeringPicked", menu.settings);
        menu.tilt_on = Make("TiltOn", menu.settings);
        menu.tilt_p = Make("TiltPicked", menu.settings);
        menu.removeads_btn = Make("RemoveAds");
        // Before the dialog, so that the handler is registered when a later run initializes at
        // once, and the banner after, so that it finds the plugin initialized.
        Make("PluginsInitialization").AddComponent<PluginsInitialization>();
        Make("UserConsent").AddComponent<UserConsent>();
        // isBanner is set only here; the game scene's Banner keeps its default.
        Make("Banner").AddComponent<Banner>().isBanner = true;
    }

    static void LevelSelectionScene()
    {
        MainCamera();
        LevelSelection selection = Make("LevelSelection").AddComponent<LevelSelection>();
        // There are ten lock markers, Lock 0 to Lock 9, all active when built. With unlocked_Level
        // 2, the tests expect Lock 0 to Lock 2 hidden and Lock 3 shown.
        selection.LockedLevel = Enumerable.Range(0, 10).Select(i => Make("Lock " + i)).ToArray();
        selection.lock_level = Make("LockDialog", null, active: false);
        selection.loading = Make("Loading", null, active: false);
        selection.button_sound = Clip("button");
        // This ShowAds keeps its default index, while the two in the game scene are given 1 and 2.
        Make("Ads").AddComponent<ShowAds>();
    }

    static void GameScene()
    {
        // These three fixed camera anchors are shared by every level and handed to Parking and
        // SingleParking; camera_View cycles through them and then the Player.
        GameObject[] cameras = { Make("Camera1"), Make("Camera2"), Make("Camera3") };
        // Levels first, so that LevelManager.Start turns the chosen level on before the other
        // scripts look up the Player.
        GameObject levels = Make("Levels");
        LevelManager manager = levels.AddComponent<LevelManager>();
        manager.objective_screen = Make("ObjectiveScreen", null, active: false);
        // Level i becomes levels[i], so LevelManager.level indexes straight into this array; every
        // level is built inactive.
        manager.levels = Enumerable.Range(0, 10).Select(i => Level(i, levels, cameras)).ToArray();

        GameObject controller = Make("GameController");
        GameController gc = controller.AddComponent<GameController>();
        MovementControls mc = controller.AddComponent<MovementControls>();
        ObjectiveDialogue od = controller.AddComponent<ObjectiveDialogue>();
        controller.AddComponent<SteeringWheel>();
        // The dialog GameController shows and the screen LevelManager holds are the same object,
        // and the objective text is made as its child.
        gc.objective_dialogue = manager.objective_screen;
        od.obj = MakeText("ObjectiveText", manager.objective_screen);
        gc.objective_dialogue_2 = Make("ObjectiveDialogue2", null, active: false);
        gc.objective_dialogue_3 = Make("ObjectiveDialogue3", null, active: false);
        gc.control_Buttons = Make("Controls");
        gc.steer_buttons = Make("SteerButtons", gc.control_Buttons);
        gc.steering_wheel = Make("Wheel", gc.control_Buttons);
        gc.forward = Make("ForwardGear", gc.control_Buttons);
        gc.reverse = Make("ReverseGear", gc.control_Buttons, active: false);
        gc.pause_Button = Make("PauseButton");
        gc.pause_Dialogue = Make("PauseDialogue", null, active: false);
        gc.game_Dialogue = Make("LevelComplete", null, active: false);
        // Index 1 goes to LevelComplete and 2 to LevelFailed; completing level 1 records
        // "interstitial 1".
        gc.game_Dialogue.AddComponent<ShowAds>().index = 1;
        gc.show_score = MakeText("Score", gc.game_Dialogue);
        gc.time_show = MakeText("Time", gc.game_Dialogue);
        gc.next_button = Make("NextButton", gc.game_Dialogue);
        gc.RemoveAdsLComplete = MakeButton("RemoveAdsComplete", gc.game_Dialogue);
        gc.level_failed = Make("LevelFailed", null, active: false);
        gc.level_failed.AddComponent<ShowAds>().index = 2;
        gc.failed_time = MakeText("FailedTime", gc.level_failed);
        gc.failed_score = MakeText("FailedScore", gc.level_failed);
        gc.RemoveAdsLFailed = MakeButton("RemoveAdsFailed", gc.level_failed);
        gc.times_up = Make("TimesUp", null, active: false);
        gc.timeup_score = MakeText("TimesUpScore", gc.times_up);
        gc.RemoveAdsTimesUp = MakeButton("RemoveAdsTimesUp", gc.times_up);
        gc.YouRdead = Make("DeadCanvas", null, active: false);
        gc.YouRdead.AddComponent<RewardedVideos>();
        od.ReviewScreen = Make("ReviewScreen", null, active: false);
        od.FinalScreen = Make("FinalScreen", null, active: false);
        gc.Button_sound = Clip("button");
        gc.pressure_brake = Clip("pressure_brake");
        gc.truck_horn = Clip("truck_horn");
        gc.jeep_horn = Clip("jeep_horn");
        // Music is first and Ambience second; Truck_Audio reuses Ambience rather than getting an
        // object of its own.
        gc.Audio_Source = new[] { Make("Music"), Make("Ambience") };
        foreach (GameObject source in gc.Audio_Source) source.AddComponent<AudioSource>();
        gc.Truck_Audio = gc.Audio_Source[1];
        // These lookups only succeed because the levels above have already created the brake
        // lights; moved before them, every field would be null. The eight names cover levels 2 and
        // 8 (on the jeep) and levels 6 and 9 (on the truck), which are the only levels that call
        // BrakeLights.
        mc.jeep_light = Named("Brake Light 2 L");
        mc.jeep_light_2 = Named("Brake Light 2 R");
        mc.jeep_light_3 = Named("Brake Light 8 L");
        mc.jeep_light_4 = Named("Brake Light 8 R");
        mc.truck_light = Named("Brake Light 6 L");
        mc.truck_light_2 = Named("Brake Light 6 R");
        mc.truck_light_3 = Named("Brake Light 9 L");
        mc.truck_light_4 = Named("Brake Light 9 R");

        GameObject timer = Make("Timer");
        timer.AddComponent<Timer>().timer = MakeText("TimeLeft", timer);
        // This scene's camera carries the VehicleCameraController, whose target camera_View and
        // the level 5 handover move.
        MainCamera().AddComponent<VehicleCameraController>();
        Make("MiniMap").AddComponent<bl_MiniMap>();
        Make("Engine").AddComponent<AudioSource>();
        Make("Banner").AddComponent<Banner>();
        GameObject water = Make("Water");
        water.AddComponent<Renderer>();
        // Exhaust_and_water checks the texture offset of this Renderer's material.
        water.AddComponent<WaterScript>();
    }

    /// <summary>
    /// Every level gets a Road, tagged as ground, and an untagged Wall that costs health. Levels 2
    /// and 8 are jeep levels. Level 3 carries the Animal truck and its animals. Level 5 hands the
    /// truck over to a second vehicle. Every other level has a Truck with a OnePark zone; level 0
    /// adds a rock, and levels 6 and 9 add a back part and brake lights.
    /// </summary>
    static GameObject Level(int i, GameObject levels, GameObject[] cameras)
    {
        GameObject level = Make("Level " + i, levels, active: false);
        Make("Road", level, "Road").AddComponent<Collider>();
        Make("Wall", level).AddComponent<Collider>();
        // Jeep levels end here, with the jeep tagged Player directly under the level and no truck
        // or OnePark zone.
        if (i == 2 || i == 8)
        {
            BrakeLights(i, Jeep(level, level, "Player", cameras));
            return level;
        }
        GameObject truck = Vehicle(i == 3 ? "Animal truck" : "Truck", level, "Player");
        if (i != 5)
        {
            // On level 3, Oneparking starts disabled; Animal_loading expects it enabled only after
            // both animals are aboard, so parking earlier does not finish the level.
            truck.AddComponent<Oneparking>().enabled = i != 3;
            Zone("OnePark", "OnePark", level);
        }
        if (i == 0)
            Make("Rock", truck).AddComponent<rockcolliding>();
        if (i == 3)
        {
            Make("door003", truck).AddComponent<Animation>();
            Make("door004", truck).AddComponent<Animation>();
            Make("AnimalCamera", level);
            GameObject ramp = Zone("Ramp", "Untagged", level);
            // The ramp at z 10 is the target both animals walk toward.
            ramp.transform.position = new Vector3(0, 0, 10);
            Animal("Gorilla", level).AddComponent<GorillaMovement>().target1 = ramp.transform;
            Animal("Rhino", level).AddComponent<RhinoMovement>().target2 = ramp.transform;
        }
        if (i == 5)
        {
            SingleParking first = truck.AddComponent<SingleParking>();
            Zone("SingleParking", "SingleParking", level);
            GameObject second = Vehicle("SecondPlayer", level, "SecondPlayer");
            // SecondPlayer stays still until the handover: its controller is off and its Rigidbody
            // is kinematic, which keeps its VehicleController's speed at 0.
            second.GetComponent<VehicleController>().enabled = false;
            second.GetComponent<Rigidbody>().isKinematic = true;
            // The jeep hangs under SecondPlayer and is untagged, so it is not the Player. Its
            // Parking is switched off, and its pickup zone is hidden and handed to SingleParking.
            first.OffRoad_Jeep = Jeep(level, second, "Untagged", cameras);
            Parking parking = first.OffRoad_Jeep.GetComponent<Parking>();
            parking.enabled = false;
            first.parking = parking.first_parking;
            first.parking.SetActive(false);
            first.cameras = cameras;
            Make("Item[Button] 2(Clone)", level);
        }
        if (i == 6 || i == 9)
        {
            Make("TruckBackPart", truck);
            BrakeLights(i, truck);
        }
        return level;
    }

    static GameObject Vehicle(string name, GameObject parent, string tag)
    {
        GameObject vehicle = Make(name, parent, tag);
        vehicle.AddComponent<VehicleController>();
        vehicle.AddComponent<VehicleAudio>();
        vehicle.AddComponent<Rigidbody>();
        vehicle.AddComponent<Collision_Health>();
        GameObject exhaust = Make("Exhaust", vehicle);
        exhaust.AddComponent<ParticleSystem>();
        // Exhaust_and_water expects the particle emission rate to equal speed times this 2.
        exhaust.AddComponent<SmokeEmitter>().exhaustRate = 2f;
        return vehicle;
    }

    // The jeep with its passenger, pickup zone, destination and map marker.
    static GameObject Jeep(GameObject level, GameObject holder, string tag, GameObject[] cameras)
    {
        // The vehicle goes under holder, while the zones, passenger and item go under level; on
        // level 5 the holder is SecondPlayer.
        GameObject jeep = Vehicle("Off Road Transporter Jeep", holder, tag);
        Parking parking = jeep.AddComponent<Parking>();
        parking.first_parking = Zone("Pickup", "Parking", level);
        // Destination starts inactive; the pickup tests expect it to show only after the passenger
        // boards.
        parking.Destination_Parking = Zone("Destination", "Destination", level, false);
        parking.cameras = cameras;
        Make("Civilian Character_01", level).AddComponent<Animator>();
        Make("Item[Button](Clone)", level);
        return jeep;
    }

    static void BrakeLights(int level, GameObject vehicle)
    {
        // The level number in each name is what lets GameScene's Named lookups find these lights;
        // they start off, and brakelight_on and brakelight_off switch them.
        Make("Brake Light " + level + " L", vehicle, active: false);
        Make("Brake Light " + level + " R", vehicle, active: false);
    }

    static GameObject Animal(string name, GameObject level)
    {
        GameObject animal = Make(name, level);
        animal.AddComponent<Animation>();
        animal.AddComponent<CharacterController>();
        return animal;
    }
}
