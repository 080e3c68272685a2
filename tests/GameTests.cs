/*
 * xUnit tests drive the game through Program's command interpreter, just as typed input would, and
 * then check object state, PlayerPrefs, the ads recorded in ConsoliAds.Instance and the captured
 * console output. The constructor resets static state and boots scene 0. Play feeds lines to
 * Program.Run, and StartLevel jumps straight into the game scene. Get and Active look objects up
 * through Program.Named, inactive ones included. Console, Time, PlayerPrefs and the scenes are
 * process-wide statics, so parallel test runs are turned off for the assembly.
 */
using System;
using System.IO;
using System.Linq;
using EVP;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test for each thing the game does, run as the example runs them, then the rules they rest on.
public class GameTests
{
    /// <summary>
    /// This captures everything printed, including the echoed commands and the OpenURL and Quit
    /// lines; xUnit builds a new instance, and so a new writer, for each test.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    // Every test starts as a new player would: nothing stored, the menu loaded.
    public GameTests()
    {
        // Output is redirected before Boot so that everything printed lands in this test's writer.
        // timeScale is reset because many tests end frozen at 0. A new ConsoliAds clears the list
        // of shown ads and any rewarded video still on screen.
        Console.SetOut(output);
        Time.timeScale = 1f;
        LevelManager.level = 0;
        PluginsInitialization.isPluginInitialized = PluginsInitialization.isRewarded = PluginsInitialization.isConsent = false;
        ConsoliAds.Instance = new ConsoliAds();
        Program.Boot(null);
    }

    /// <summary>
    /// Each call is a separate Run, so a quit ends only the remaining lines of that call.
    /// </summary>
    void Play(params string[] lines) { Program.Run(new StringReader(string.Join("\n", lines))); }

    // The game scene on the level, past its objective screen, with the controls hooked to the Player.
    void StartLevel(int level)
    {
        LevelManager.level = level;
        SceneManager.LoadScene(2);
        // The first wait runs 5 frames before the objective screen is dismissed; the second runs
        // 30 frames of live play, which already count on the level clock.
        Play("wait 0.1", "press GameController obj_dialogue", "wait 0.6");
    }

    /// <summary>
    /// Each hit is a collision of the truck with the untagged Wall and costs 1 of its 10 health;
    /// this only works on levels whose vehicle is named Truck.
    /// </summary>
    void Crash(int hits) { Play(Enumerable.Repeat("touch Truck Wall", hits).ToArray()); }

    static T Get<T>(string name) { return Program.Named(name).GetComponent<T>(); }
    /// <summary>
    /// This uses activeInHierarchy, so children of a closed dialog read as inactive; tests check
    /// activeSelf where the parent is expected to stay closed.
    /// </summary>
    static bool Active(string name) { return Program.Named(name).activeInHierarchy; }

    [Fact]
    public void Ads_consent()
    {
        Assert.True(Active("UserConsent"));
        Play("press UserConsent PrivacyPolicy", "press UserConsent Ok");
        Assert.Contains("OpenURL http://www.studio.example/privacypolicy.html", output.ToString());
        Assert.Equal(1, PlayerPrefs.GetInt("UserConsent"));
        Assert.True(PluginsInitialization.isConsent);
        Assert.True(PluginsInitialization.isPluginInitialized);
        Assert.False(Active("UserConsent"));

        // Clearing the flag and reloading the menu by way of level selection checks that a stored
        // consent skips the dialog and initializes the plugin again.
        PluginsInitialization.isPluginInitialized = false;
        Play("press MainMenu play", "press LevelSelection back");
        Assert.False(Active("UserConsent"));
        Assert.True(PluginsInitialization.isPluginInitialized);
    }

    [Fact]
    public void Banner_and_interstitials()
    {
        Play("press UserConsent Ok", "press MainMenu play", "press Ads TestingAd", "press LevelSelection back");
        // The whole sequence is compared in order, so an extra, missing or reordered ad call fails
        // the assertion.
        Assert.Equal(new[] { "banner 0", "interstitial 0", "interstitial 0", "banner 0" }, ConsoliAds.Instance.shown);
        StartLevel(1);
        Assert.Equal("banner hidden", ConsoliAds.Instance.shown.Last());
        Play("touch Truck OnePark");
        // Index 1 is the one GameScene gave the ShowAds on LevelComplete.
        Assert.Equal("interstitial 1", ConsoliAds.Instance.shown.Last());
    }

    [Fact]
    public void Remove_ads()
    {
        PluginsInitialization.isRemoveAds = true;
        Play("press UserConsent Ok", "press MainMenu play", "press Ads TestingAd", "press LevelSelection back", "wait 0.1");
        Assert.False(Active("RemoveAds"));
        StartLevel(0);
        // On level 0, the rock touching the road fails the level.
        Play("touch Rock Road");
        Assert.True(Active("LevelFailed"));
        Assert.False(Active("RemoveAdsFailed"));
        // These buttons sit under dialogs that stay closed, so only their own flags can show them
        // being hidden.
        Assert.False(Program.Named("RemoveAdsComplete").activeSelf);
        Assert.False(Program.Named("RemoveAdsTimesUp").activeSelf);
        Assert.Empty(ConsoliAds.Instance.shown);
    }

    [Fact]
    public void Sound_on_off()
    {
        // sound_on stores SoundValue 1, and the test expects it to silence the camera and swap the
        // toggle to SoundOff; the later scenes stay silent because the stored value is read again
        // there.
        Play("press MainMenu sound_on");
        Assert.Equal(1, PlayerPrefs.GetInt("SoundValue"));
        Assert.False(Get<AudioSource>("Main Camera").enabled);
        Assert.True(Active("SoundOff") && !Active("SoundOn"));
        Play("press MainMenu play", "wait 0.1");
        Assert.False(Get<AudioSource>("Main Camera").enabled);
        StartLevel(1);
        Assert.False(Active("Music") || Active("Ambience"));
        Assert.False(Get<VehicleAudio>("Truck").enabled);
        Assert.False(Get<AudioSource>("Main Camera").enabled);

        Play("press GameController mainMenu", "press MainMenu sound_off");
        Assert.Equal(0, PlayerPrefs.GetInt("SoundValue"));
        Assert.True(Get<AudioSource>("Main Camera").enabled);
        Assert.True(Active("SoundOn") && !Active("SoundOff"));
        StartLevel(1);
        Assert.True(Active("Music") && Get<VehicleAudio>("Truck").enabled && Get<AudioSource>("Main Camera").enabled);
    }

    [Fact]
    public void Steering_mode()
    {
        Play("press MainMenu Setting_screen");
        Assert.True(Active("Settings"));
        Play("press MainMenu cross");
        Assert.False(Active("Settings"));
        Play("press MainMenu tilting");
        // The stored modes are 0 for buttons, 1 for the wheel and 2 for tilt.
        Assert.Equal(2, PlayerPrefs.GetInt("steering_wheel"));
        Play("press MainMenu buttons");
        Assert.Equal(0, PlayerPrefs.GetInt("steering_wheel"));
        Play("press MainMenu steer");
        Assert.Equal(1, PlayerPrefs.GetInt("steering_wheel"));
        Assert.Equal(new[] { true, false, false }, new[] { "SteeringPicked", "ButtonsPicked", "TiltPicked" }.Select(n => Program.Named(n).activeSelf));

        StartLevel(1);
        // Mode 1, stored in the menu, carries into the game: wheelcheck is set, Wheel shows and
        // SteerButtons stays hidden.
        Assert.True(Get<GameController>("GameController").wheelcheck);
        Assert.True(Active("Wheel") && !Active("SteerButtons"));
        Play("press GameController tilt");
        Assert.Equal(2, PlayerPrefs.GetInt("steering_wheel"));
        Play("press GameController turn_Buttons");
        Assert.Equal(0, PlayerPrefs.GetInt("steering_wheel"));
        Assert.True(Active("SteerButtons") && !Active("Wheel"));
    }

    [Fact]
    public void Exit_prompt()
    {
        Play("press MainMenu exit");
        Assert.True(Active("ExitScreen"));
        Play("press MainMenu no_Button");
        Assert.False(Active("ExitScreen"));
        // yes_exit quits, which stops Run, so the second line is never read; ExitScreen staying
        // hidden proves that.
        Play("press MainMenu yes_exit", "press MainMenu exit");
        Assert.Contains("Application.Quit", output.ToString());
        Assert.False(Active("ExitScreen"));
    }

    [Fact]
    public void Links()
    {
        // Consent comes first because nothing opens before the plugin is initialized.
        Play("press UserConsent Ok", "press MainMenu moreapps", "press MainMenu rate_Us", "press MainMenu GameLink https://store.example/other");
        Assert.Contains("OpenURL " + ConsoliAds.Instance.MoreFunURL(), output.ToString());
        Assert.Contains("OpenURL " + ConsoliAds.Instance.RateUsURL(), output.ToString());
        Assert.Contains("OpenURL https://store.example/other", output.ToString());
        StartLevel(1);
        Play("press GameController SelectGame https://store.example/second", "press GameController ShowReview", "press GameController Dismiss");
        Assert.Contains("OpenURL https://store.example/second", output.ToString());
        Assert.False(Active("ReviewScreen"));
        // Clearing the output drops the rate-us line printed by the menu earlier, so the next
        // check can only be met by Like.
        output.GetStringBuilder().Clear();
        Play("press GameController ShowReview", "press GameController Like");
        Assert.Contains("OpenURL " + ConsoliAds.Instance.RateUsURL(), output.ToString());
        Assert.False(Active("ReviewScreen"));
    }

    [Fact]
    public void Level_selection()
    {
        PlayerPrefs.SetInt("unlocked_Level", 2);
        Play("press MainMenu play", "wait 0.1", "press LevelSelection sound", "press LevelSelection locked_level");
        Assert.Equal(new[] { false, false, false, true }, Enumerable.Range(0, 4).Select(i => Active("Lock " + i)));
        Assert.Equal("button", Get<AudioSource>("Main Camera").played.name);
        Assert.True(Active("LockDialog"));
        Play("press LevelSelection lock_ok");
        Assert.False(Active("LockDialog"));
        // The 4 reaches the script as an int, since Do sends a fourth word that parses as one.
        Play("press LevelSelection selectLevels 4", "press LevelSelection select_Level");
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(4, LevelManager.level);
        Play("press GameController mainMenu", "press MainMenu play", "press LevelSelection back");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void Select_level_is_refused_until_a_level_is_picked()
    {
        Play("press MainMenu play", "press LevelSelection select_Level");
        Assert.Contains("Please select level", output.ToString());
        Assert.Equal(1, Application.loadedLevel);
        Assert.False(Active("Loading"));
    }

    [Fact]
    public void Level_start()
    {
        // The scene loads directly here, and wait 1 runs 50 frames with the objective screen up,
        // play frozen and the engine sound off.
        LevelManager.level = 4;
        SceneManager.LoadScene(2);
        Play("wait 1");
        Assert.Equal(new[] { "Level 4" }, Enumerable.Range(0, 10).Select(i => "Level " + i).Where(Active));
        Assert.True(Active("ObjectiveScreen"));
        Assert.Equal("Drive the Army Truck to the given location shown on Map", Get<Text>("ObjectiveText").text);
        Assert.False(Get<AudioSource>("Engine").enabled);
        Assert.Equal(0f, Time.timeScale);
        Play("press GameController obj_dialogue");
        Assert.False(Active("ObjectiveScreen"));
        Assert.True(Get<AudioSource>("Engine").enabled);
        Assert.Equal(1f, Time.timeScale);

        foreach (string screen in new[] { "2", "3" })
        {
            // Each secondary dialog is opened by hand with play frozen, and its own button has to
            // close it and restore timeScale 1.
            Program.Named("ObjectiveDialogue" + screen).SetActive(true);
            Time.timeScale = 0f;
            Play("press GameController dialoguescreen_" + screen);
            Assert.False(Active("ObjectiveDialogue" + screen));
            Assert.Equal(1f, Time.timeScale);
        }
    }

    [Fact]
    public void Driving()
    {
        StartLevel(1);
        VehicleController truck = Get<VehicleController>("Truck");
        // At acceleration 5 per second, one second of full throttle brings speed to 5, under
        // maxSpeed 20; left gives a steer of -1.
        Play("press GameController forward", "press GameController left", "wait 1");
        Assert.Equal(new[] { 1f, 0f, -1f }, new[] { truck.throttleInput, truck.brakeInput, truck.steerInput });
        Assert.True(truck.speed > 4f);
        // With the throttle released and the brake on, speed falls toward 0 at 5 plus 10 per
        // second. From 5 it reaches 0 in about a third of a second, and Toward then holds it at
        // exactly 0.
        Play("press GameController forward_up", "press GameController brake", "press GameController right", "wait 1");
        Assert.Equal(new[] { 0f, 1f, 1f, 0f }, new[] { truck.throttleInput, truck.brakeInput, truck.steerInput, truck.speed });
        // forward_gear switches to reverse, so ReverseGear shows, forward then gives throttle -1
        // and speed heads toward -5; reverse_gear switches back.
        Play("press GameController brake_up", "press GameController middle_steer", "press GameController forward_gear", "press GameController forward", "wait 1");
        Assert.Equal(new[] { -1f, 0f, 0f }, new[] { truck.throttleInput, truck.brakeInput, truck.steerInput });
        Assert.True(truck.speed < -4f);
        Assert.True(Active("ReverseGear") && !Active("ForwardGear"));
        Play("press GameController reverse_gear", "press GameController forward");
        Assert.Equal(1f, truck.throttleInput);

        // A wheel angle of 100 against maximumSteeringAngle 200 gives GetClampedValue 0.5; in tilt
        // mode the steer follows the acceleration x of 0.3.
        Play("press GameController steering", "wheel 100", "wait 0.1");
        Assert.Equal(0.5f, truck.steerInput);
        Play("press GameController tilt", "tilt 0.3", "wait 0.1");
        Assert.Equal(0.3f, truck.steerInput);
    }

    [Fact]
    public void Brake_lights()
    {
        // Level 2's lights hang on the jeep and level 9's on the truck, and both sets answer the
        // same two commands.
        StartLevel(2);
        Play("press GameController brakelight_on");
        Assert.True(Active("Brake Light 2 L") && Active("Brake Light 2 R"));
        Play("press GameController brakelight_off");
        Assert.False(Active("Brake Light 2 L") || Active("Brake Light 2 R"));
        StartLevel(9);
        Play("press GameController brakelight_on");
        Assert.True(Active("Brake Light 9 L") && Active("Brake Light 9 R"));
        Play("press GameController brakelight_off");
        Assert.False(Active("Brake Light 9 L") || Active("Brake Light 9 R"));
    }

    [Fact]
    public void Timer_and_times_up()
    {
        StartLevel(1);
        Play("wait 65");
        // The clock already ran 0.6 s inside StartLevel, so 65.6 s have passed when it reads
        // 08:54; the 5 s spent paused afterwards leave it unchanged.
        Assert.Equal("08:54", Get<Text>("TimeLeft").text);
        Play("press GameController pauseButtonClick", "wait 5", "press GameController resume");
        Assert.Equal("08:54", Get<Text>("TimeLeft").text);
        // Another 535 s runs the clock out: TimesUp shows, the controls and pause button hide, and
        // play freezes.
        Play("wait 535");
        Assert.True(Active("TimesUp"));
        Assert.False(Active("Controls") || Active("PauseButton"));
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void Pause_resume_retry_and_main_menu()
    {
        StartLevel(1);
        Play("press GameController pauseButtonClick");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Active("PauseDialogue") && !Active("Controls") && !Active("PauseButton"));
        Play("press GameController resume");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(!Active("PauseDialogue") && Active("Controls") && Active("PauseButton"));
        Crash(1);
        // retry reloads the level, so health is back at 10 after the crash and the objective
        // screen is up again.
        Play("press GameController retry", "wait 0.1");
        Assert.Equal(10f, Get<Collision_Health>("Truck").player_health);
        Assert.True(Active("Level 1") && Active("ObjectiveScreen"));
        Play("press GameController mainMenu");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void Level_complete()
    {
        StartLevel(1);
        // Five seconds of play show as 00:05 and score 500; on this truck level the review screen
        // stays closed.
        Play("wait 5", "touch Truck OnePark");
        Assert.True(Active("LevelComplete") && Active("NextButton"));
        Assert.Equal("500", Get<Text>("Score").text);
        Assert.Equal("00:05", Get<Text>("Time").text);
        Assert.Equal(1, PlayerPrefs.GetInt("unlocked_Level"));
        Assert.False(Active("Controls") || Active("PauseButton") || Active("ReviewScreen"));
        Assert.Equal(0f, Time.timeScale);
        // nextLevel raises LevelManager.level from 1 to 2, and the reload turns Level 2 on.
        Play("press GameController nextLevel", "wait 0.1");
        Assert.Equal(2, LevelManager.level);
        Assert.True(Active("Level 2"));
    }

    [Fact]
    public void Score_is_200_past_half_the_time_and_a_level_unlocks_once()
    {
        // The score accumulates in PlayerPrefs. The stored 100 plus 200 for finishing after 301 s
        // shows 300, and the fast retry then adds 500 for 800.
        PlayerPrefs.SetInt("Score", 100);
        StartLevel(0);
        Play("wait 301", "touch Truck OnePark");
        Assert.Equal("300", Get<Text>("Score").text);
        Assert.Equal(1, PlayerPrefs.GetInt("unlocked_Level"));
        // After retry only the objective screen is dismissed before the truck parks; completing
        // level 0 a second time leaves unlocked_Level at 1.
        Play("press GameController retry", "wait 0.1", "press GameController obj_dialogue", "touch Truck OnePark");
        Assert.Equal("800", Get<Text>("Score").text);
        Assert.Equal(1, PlayerPrefs.GetInt("unlocked_Level"));
    }

    [Fact]
    public void Level_9_shows_the_final_screen_and_no_next_button()
    {
        StartLevel(9);
        Play("touch Truck OnePark");
        Assert.True(Active("FinalScreen"));
        Assert.False(Active("LevelComplete"));
        Assert.False(Program.Named("NextButton").activeSelf);
    }

    [Fact]
    public void Level_failed_by_a_falling_rock()
    {
        StartLevel(0);
        // The wall touch comes first to show that only the road fails the level.
        Play("wait 5", "touch Rock Wall");
        Assert.False(Active("LevelFailed"));
        Play("touch Rock Road");
        Assert.True(Active("LevelFailed"));
        Assert.Equal("00:05", Get<Text>("FailedTime").text);
        Assert.Equal("0", Get<Text>("FailedScore").text);
        Assert.All(UnityEngine.Object.FindObjectsOfType<AudioSource>(), a => Assert.True(a.mute));
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void Health_and_revive()
    {
        // Consent comes first so that the rewarded-video path has an initialized plugin.
        Play("press UserConsent Ok");
        StartLevel(1);
        Collision_Health health = Get<Collision_Health>("Truck");
        // Road counts as ground, so touching it costs no health.
        Play("wait 451", "touch Truck Road");
        Assert.Equal(10f, health.player_health);
        Crash(10);
        Assert.True(Active("DeadCanvas"));
        Assert.Equal(0f, Time.timeScale);
        // showRewardedVideo puts a video on screen and video completes it. The check then revives
        // the player: full health, a timer value of 240, both dialogs closed and play running.
        Play("press DeadCanvas showRewardedVideo", "video", "press GameController check_levelfailed_or_reward");
        Assert.Equal(10f, health.player_health);
        Assert.Equal(240f, Get<Timer>("Timer").time);
        Assert.False(Active("DeadCanvas") || Active("LevelFailed"));
        Assert.Equal(1f, Time.timeScale);

        // Second death: time_reward sets the timer to 180 and unfreezes play, and giveReward
        // restores health. Third death: dead_canvas gives up and shows LevelFailed.
        Crash(10);
        Play("press GameController time_reward");
        Assert.Equal(180f, Get<Timer>("Timer").time);
        Assert.Equal(1f, Time.timeScale);
        Play("press GameController giveReward");
        Assert.Equal(10f, health.player_health);
        Crash(10);
        Play("press GameController dead_canvas");
        Assert.True(Active("LevelFailed") && !Active("DeadCanvas"));
    }

    [Fact]
    public void Revive_without_a_watched_video_fails_the_level()
    {
        Play("press UserConsent Ok");
        StartLevel(1);
        Crash(10);
        // Without the video line the video on screen never completes, so the check fails the level
        // and health stays at 0.
        Play("press DeadCanvas showRewardedVideo", "press GameController check_levelfailed_or_reward");
        Assert.True(Active("LevelFailed"));
        Assert.False(Active("DeadCanvas"));
        Assert.Equal(0f, Get<Collision_Health>("Truck").player_health);
    }

    [Fact]
    public void Passenger_pickup_and_destination()
    {
        StartLevel(2);
        // The name is quoted because it contains spaces. The pickup starts the passenger walking
        // at Animator speed 0.1, hides the pickup zone and item, and opens the destination;
        // reaching it completes the level with the review screen.
        Play("touch \"Off Road Transporter Jeep\" Pickup");
        Assert.Equal(0.1f, Get<Animator>("Civilian Character_01").floats["speed"]);
        Assert.False(Active("Item[Button](Clone)") || Active("Pickup"));
        Assert.True(Active("Destination"));
        Play("touch \"Off Road Transporter Jeep\" Destination");
        Assert.True(Active("LevelComplete") && Active("ReviewScreen"));
    }

    [Fact]
    public void Pickup_is_refused_above_speed_8()
    {
        StartLevel(8);
        // Two seconds of throttle bring the jeep to speed 10, above 8, so the pickup is refused
        // and nothing changes.
        Play("press GameController forward", "wait 2", "touch \"Off Road Transporter Jeep\" Pickup");
        Assert.Empty(Get<Animator>("Civilian Character_01").floats);
        Assert.True(Active("Pickup") && Active("Item[Button](Clone)"));
        Assert.False(Active("Destination"));
    }

    [Fact]
    public void Animal_loading()
    {
        StartLevel(3);
        // Parking before the animals are loaded does not finish the level, since Oneparking is
        // off; within a second the gorilla moves toward the ramp at z 10.
        Play("touch \"Animal truck\" OnePark", "wait 1");
        Assert.False(Active("LevelComplete"));
        Assert.True(Program.Named("Gorilla").transform.position.z > 0.9f);
        // At the ramp, the gorilla starts door004, becomes a child of the Animal truck and sets
        // the rhino walking; the rhino then does the same with door003 and enables Oneparking.
        Play("touch Gorilla Ramp");
        Assert.True(Get<Animation>("door004").isPlaying);
        Assert.Equal("Animal truck", Program.Named("Gorilla").transform.parent.gameObject.name);
        Assert.True(Get<RhinoMovement>("Rhino").rhino_walk);
        Play("wait 1", "touch Rhino Ramp", "wait 0.1");
        Assert.True(Get<Animation>("door003").isPlaying);
        Assert.Equal("Animal truck", Program.Named("Rhino").transform.parent.gameObject.name);
        Assert.True(Get<Oneparking>("Animal truck").enabled);
        Play("touch \"Animal truck\" OnePark");
        Assert.True(Active("LevelComplete"));
    }

    [Fact]
    public void Vehicle_handover()
    {
        StartLevel(5);
        // Parking the truck hands control to SecondPlayer. MovementControls drives its controller,
        // the truck turns off and kinematic, the camera and minimap follow the jeep, and dialog 3
        // freezes play; once the dialog closes, the second vehicle drives.
        Play("touch Truck SingleParking");
        VehicleController second = Get<VehicleController>("SecondPlayer");
        Assert.Same(second, Get<MovementControls>("GameController").vc);
        Assert.True(second.enabled && !Get<VehicleController>("Truck").enabled);
        Assert.True(Get<Rigidbody>("Truck").isKinematic && !Get<Rigidbody>("SecondPlayer").isKinematic);
        Assert.Equal("Off Road Transporter Jeep", Get<VehicleCameraController>("Main Camera").target.gameObject.name);
        Assert.Equal("Off Road Transporter Jeep", Get<bl_MiniMap>("MiniMap").m_Target.name);
        Assert.True(Active("ObjectiveDialogue3"));
        Assert.Equal(0f, Time.timeScale);
        Play("press GameController dialoguescreen_3", "press GameController forward", "wait 1");
        Assert.True(second.speed > 4f);
    }

    [Fact]
    public void Camera_views()
    {
        StartLevel(1);
        // Five presses step through the three cameras, then the Player truck, then wrap back to
        // the first camera.
        foreach (string view in new[] { "Camera1", "Camera2", "Camera3", "Truck", "Camera1" })
        {
            Play("press GameController camera_View");
            Assert.Equal(view, Get<VehicleCameraController>("Main Camera").target.gameObject.name);
        }
    }

    [Fact]
    public void Horn_brake_and_button_sounds()
    {
        StartLevel(1);
        // At rest the pressure-brake press plays nothing, so the horn stays the last clip played;
        // after one second of driving it plays. On the jeep level the horn stays last even while
        // moving.
        Play("press GameController horn_sound", "press GameController pressure_brake_sound");
        Assert.Equal("truck_horn", Get<AudioSource>("Main Camera").played.name);
        Play("press GameController forward", "wait 1", "press GameController pressure_brake_sound");
        Assert.Equal("pressure_brake", Get<AudioSource>("Main Camera").played.name);
        Play("press GameController button_sound");
        Assert.Equal("button", Get<AudioSource>("Main Camera").played.name);
        StartLevel(2);
        Play("press GameController horn_sound", "press GameController forward", "wait 1", "press GameController pressure_brake_sound");
        Assert.Equal("jeep_horn", Get<AudioSource>("Main Camera").played.name);
    }

    [Fact]
    public void Exhaust_and_water()
    {
        StartLevel(1);
        Play("press GameController forward", "wait 1");
        // Emission equals speed times exhaustRate 2, about 10 after one second; the water's
        // texture y offset is half of Time.time. Both are compared to 3 decimals.
        Assert.Equal(Get<VehicleController>("Truck").speed * 2f, Get<ParticleSystem>("Exhaust").emissionRate, 3);
        Assert.True(Get<ParticleSystem>("Exhaust").emissionRate > 8f);
        Assert.Equal(Time.time * 0.5f, Get<Renderer>("Water").material.textureOffset.y, 3);
    }

    [Fact]
    public void Nothing_is_shown_or_opened_before_the_plugin_is_initialized()
    {
        // Without pressing Ok on the consent dialog the plugin never initializes. The menu links,
        // test ad and review prompt then open or show nothing, yet the pickup and destination
        // still complete the level.
        Play("press MainMenu moreapps", "press MainMenu rate_Us", "press MainMenu play", "press Ads TestingAd");
        StartLevel(2);
        Play("press GameController ShowReview", "press GameController Like", "touch \"Off Road Transporter Jeep\" Pickup");
        Assert.False(Active("ReviewScreen"));
        Play("touch \"Off Road Transporter Jeep\" Destination");
        Assert.True(Active("LevelComplete"));
        Assert.Empty(ConsoliAds.Instance.shown);
        Assert.DoesNotContain("OpenURL", output.ToString());
    }
}
