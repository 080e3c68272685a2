/*
 * Runs the in-level flow. At start it finds the level, timer, camera and movement components by
 * object name and applies the saved sound setting. After that it answers UI calls for pausing,
 * retrying, gear and steering mode, horn and brake sounds, and camera cycling. Ending paths follow
 * one pattern: a result panel is shown, vehicle audio is disabled, and usually Time.timeScale is
 * set to 0. Continuing paths such as resume, rewards and closing objective screens set timeScale
 * back to 1. levelComplete adds to the saved Score and may unlock the next level. Steering choices
 * are saved in the steering_wheel preference, which LevelManager reads on start to call steering,
 * turn_Buttons or tilt.
 */
using EVP;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    public GameObject next_button;
    public GameObject pause_Button;
    public GameObject pause_Dialogue;
    public GameObject game_Dialogue;
    public GameObject control_Buttons;
    public Text show_score;
    public Text time_show;
    LevelManager lv;
    /// <summary>
    /// Timer found by name; its time, spent_Time and total_time feed the rewards, the score bonus
    /// and the mm:ss text.
    /// </summary>
    Timer tr;
    public int level_Time;
    public GameObject times_up;
    int time, downtime, spent_Time, time1;
    string timeFormat;
    public AudioClip Button_sound;
    float spend_time;
    public GameObject Truck_Audio;
    public GameObject steering_wheel,steer_buttons;
    /// <summary>
    /// When true, MovementControls.Update copies the steering wheel's clamped value into the
    /// vehicle every frame; steering sets it, turn_Buttons and tilt clear it.
    /// </summary>
    public bool wheelcheck;
    bool check;
    VehicleCameraController vcc;
    /// <summary>
    /// Position in the camera cycle of camera_View: 1 to 3 pick fixed camera points, 4 returns to a
    /// vehicle and resets it to 0.
    /// </summary>
    int counter;
    DoubleParking dp;
    /// <summary>
    /// True means forward gear, and MovementControls.forward then gives throttle +1, otherwise −1;
    /// Start sets it true.
    /// </summary>
    public bool gear_Check;
    public GameObject forward, reverse;
    public GameObject YouRdead; //Dead Canvas Object//
    public bool second_Vehicle;
    /// <summary>
    /// When true, MovementControls.Update steers from the accelerometer's x axis.
    /// </summary>
    public bool tilt_check;
    /// <summary>
    /// When true, the fourth camera step skips the Player target; if second_Vehicle is also true it
    /// follows the SecondPlayer object instead.
    /// </summary>
    public bool camera_check;
    /// <summary>
    /// These score values are fixed per instance; only score3 is read, as the bonus for finishing
    /// with half or less of the time spent.
    /// </summary>
    int score2=700;
    int score3=500;
    int score4=300;
    public GameObject level_failed;
    public Text failed_time;
    public Text failed_score;
    public Text timeup_score;
    public GameObject objective_dialogue;

    public AudioClip pressure_brake;
    public AudioClip truck_horn;
    public bool jeep_check;
    public AudioClip jeep_horn;

    MovementControls mc;
    /// <summary>
    /// Objects switched on or off as a group by the saved SoundValue in Start.
    /// </summary>
    public GameObject[] Audio_Source;
    public GameObject objective_dialogue_2;
    public GameObject objective_dialogue_3;

    /// <summary>
    /// Health component that the rewards top up; collision prefers the SecondPlayer vehicle over
    /// Player when both exist.
    /// </summary>
    Collision_Health ch;
    AudioSource[] a_s;

    public Button RemoveAdsLComplete;
    public Button RemoveAdsLFailed;
    public Button RemoveAdsTimesUp;
    /// <summary>
    /// Hides the ad-removal buttons on the complete, failed and times-up panels; Start calls it
    /// when the ads-removed flag is already set.
    /// </summary>
    public void RemoveAdsFunction()
    {
        RemoveAdsLComplete.gameObject.SetActive(false);
        RemoveAdsLFailed.gameObject.SetActive(false);
        RemoveAdsTimesUp.gameObject.SetActive(false);
    }
    void Awake()
    {
    }
    void Start()
    {
        if (PluginsInitialization.isRemoveAds)
        {
            RemoveAdsFunction();
        }
        gear_Check = true;
        // These lookups are by exact object name, so the scene needs objects named GameController,
        // Levels, Timer and Main Camera.
        mc = GameObject.Find("GameController").GetComponent<MovementControls>();
        check = true;
        lv = GameObject.Find("Levels").GetComponent<LevelManager>();
        tr = GameObject.Find("Timer").GetComponent<Timer>();
        vcc = GameObject.Find("Main Camera").GetComponent<VehicleCameraController>();
        // Deferred half a second so the level's vehicles exist before collision looks them up by
        // tag.
        Invoke("collision", (.5f));
        if (GameObject.FindWithTag("SecondPlayer"))
        {
            ch = GameObject.FindWithTag("SecondPlayer").GetComponent<Collision_Health>();
        }
        // SoundValue 1 means sound off: the listed objects, vehicle audio and the camera source
        // are disabled, and 0 turns them on. With an empty Audio_Source the loop never runs, so
        // only the camera source changes. Other stored values change nothing.
        if (PlayerPrefs.GetInt("SoundValue") == 1)
        {
            for (int i = 0; i < Audio_Source.Length; i++)
            {
                Audio_Source[i].SetActive(false);
                GameObject.FindWithTag("Player").GetComponent<VehicleAudio>().enabled = false;
                if (GameObject.FindWithTag("SecondPlayer"))
                {
                    GameObject.FindWithTag("SecondPlayer").GetComponent<VehicleAudio>().enabled = false;
                }
            }
            GameObject.Find("Main Camera").GetComponent<AudioSource>().enabled = false;
        }
        else
            if (PlayerPrefs.GetInt("SoundValue") == 0)
            {
                for (int i = 0; i < Audio_Source.Length; i++)
                {
                    Audio_Source[i].SetActive(true);
                    GameObject.FindWithTag("Player").GetComponent<VehicleAudio>().enabled = true;
                    if (GameObject.FindWithTag("SecondPlayer"))
                    {
                        GameObject.FindWithTag("SecondPlayer").GetComponent<VehicleAudio>().enabled = true;
                    }
                }
                GameObject.Find("Main Camera").GetComponent<AudioSource>().enabled = true;
            }
    }
    public void collision()
    {
        // The second assignment overrides the first, so in two-vehicle levels the rewards act on
        // the SecondPlayer's health.
        ch = GameObject.FindWithTag("Player").GetComponent<Collision_Health>();
        if (GameObject.FindWithTag("SecondPlayer"))
        {
            ch = GameObject.FindWithTag("SecondPlayer").GetComponent<Collision_Health>();
        }
    }
    //Video_Reward_Add//
    public void _Video_Reward()
    {
        // Only low values are topped up: time under 150 becomes 240 and health under 5 becomes 10.
        // For example, 100 seconds left becomes 240, while 200 stays 200.
        if (tr.time < 150f)
        {
            tr.time = 240;
        }
        if(ch.player_health < 5f)
        {
            ch.player_health = 10f;
        }
        // Closes the death panel and unfreezes the game.
        YouRdead.SetActive(false);
        Time.timeScale = 1f;
    }
    //Gift_Function//
    public void giveReward()
    {
        // Sets health whatever its current value, unlike _Video_Reward, which only raises values
        // below its thresholds.
        ch.player_health = 10f;  //Give health 10//       
        YouRdead.SetActive(false);
        Time.timeScale = 1f;
    }
    //Give_time//
    public void time_reward()
    {
        // Replaces the remaining time with 180 whatever it was, so a larger remaining time is
        // lowered too.
        tr.time = 180f; //Give time 180//
        YouRdead.SetActive(false);
        Time.timeScale = 1f;
    }
    void Update()
    {
    }
    //Setting fail if vehicle health less than 0//
    public void health_end()
    {
        // Goes straight to the failure panel; check_levelfailed_or_reward is the path that may
        // revive the player first.
        failed_level();
    }
    //Setting times up when time is less than zero//
    public void time_end()
    {
        // Freezes the game, but unlike time_up it leaves audio running and does not fill in the
        // score text.
        times_up.SetActive(true);
        Time.timeScale = 0f;
    }
    public void horn_sound()
    {
        // jeep_check picks the clip; the two conditions exclude each other, so exactly one horn
        // plays.
        if (!jeep_check)
        {
            GameObject.Find("Main Camera").GetComponent<AudioSource>().PlayOneShot(truck_horn);
        }
        if (jeep_check)
        {
            GameObject.Find("Main Camera").GetComponent<AudioSource>().PlayOneShot(jeep_horn);
        }
    }
    public void pressure_brake_sound()
    {
        // The air-brake sound plays only for the truck and only at speed 3 or more, read from the
        // vehicle that MovementControls holds.
        if (!jeep_check && mc.vc.speed >= 3)
        {
            Debug.Log("Enter");
            GameObject.Find("Main Camera").GetComponent<AudioSource>().PlayOneShot(pressure_brake);
        }
    }
    //Close objective screen for level 2,7 and 8//
    public void dialoguescreen_2()
    {
        objective_dialogue_2.SetActive(false);
        Time.timeScale = 1f;
    }
    //Close objective screen for level 5//
    public void dialoguescreen_3()
    {
        objective_dialogue_3.SetActive(false);
        Time.timeScale = 1f;
    }
    //Pause click//
    public void pauseButtonClick()
    {
        // timeScale 0 stops physics and scaled time but not audio, so vehicle audio is disabled
        // separately.
        pause_Button.SetActive(false);
        pause_Dialogue.SetActive(true);
        control_Buttons.SetActive(false);
        Time.timeScale = 0f;
        if (GameObject.FindWithTag("Player"))
        {
            GameObject.FindWithTag("Player").GetComponent<VehicleAudio>().enabled = false;
        }
        if (GameObject.FindWithTag("SecondPlayer"))
        {
            GameObject.FindWithTag("SecondPlayer").GetComponent<VehicleAudio>().enabled = false;
        }
    }
    //Starting level from beginning//
    public void retry()
    {
        // A scene load does not reset Time.timeScale, so it is set back to 1 here.
        Application.LoadLevel(Application.loadedLevel);
        pause_Dialogue.SetActive(false);
        pause_Button.SetActive(true);
        Time.timeScale = 1;
        control_Buttons.SetActive(true);
        GameObject.Find("Main Camera").GetComponent<AudioSource>().enabled = true;
        GameObject.FindWithTag("Player").GetComponent<VehicleAudio>().enabled = true;
        if (GameObject.FindWithTag("SecondPlayer"))
        {
            GameObject.FindWithTag("SecondPlayer").GetComponent<VehicleAudio>().enabled = true;
        }
    }
    //Continue game//
    public void resume()
    {
        // Reverses pauseButtonClick step for step.
        Time.timeScale = 1f;
        pause_Dialogue.SetActive(false);
        pause_Button.SetActive(true);
        control_Buttons.SetActive(true);
        GameObject.FindWithTag("Player").GetComponent<VehicleAudio>().enabled = true;
        if (GameObject.FindWithTag("SecondPlayer"))
        {
            GameObject.FindWithTag("SecondPlayer").GetComponent<VehicleAudio>().enabled = true;
        }
    }
    //Calling main menu scene//
    public void mainMenu()
    {
        SceneManager.LoadScene(0);
    }
    //Switching for next level//
    public void nextLevel()
    {
        // level is static, so the increment survives the reload, and LevelManager.Start then
        // enables the next entry of its levels array.
        LevelManager.level += 1;
        Application.LoadLevel(Application.loadedLevel);
    }
    //Configuration for level complete screen//
    public void levelComplete()
    {
        CheckReview();
        // Levels 0 to 8 use the normal complete panel, while 9 and above show the final screen; at
        // exactly 9 the next button is also hidden.
        if (LevelManager.level < 9)
        {
            game_Dialogue.SetActive(true);
        }
        else
        {
            GetComponent<ObjectiveDialogue>().ShowFinalScreen();
        }

        if (LevelManager.level == 9)
        {
            next_button.SetActive(false);
        }

        if (GameObject.FindWithTag("Player"))
        {
            GameObject.FindWithTag("Player").GetComponent<VehicleAudio>().enabled = false;
        }
        if (GameObject.FindWithTag("SecondPlayer"))
        {
            GameObject.FindWithTag("SecondPlayer").GetComponent<VehicleAudio>().enabled = false;
        }

        pause_Button.SetActive(false);
        Time.timeScale = 0f;
        control_Buttons.SetActive(false);
        // Example: 240 total, 100 spent is at most half, so 500 points; 150 spent gives
        // 200.
        if (tr.spent_Time <= tr.total_time / 2f)
        {
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + score3);
        }
        else
        {
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + 200);
        }
        show_score.text = PlayerPrefs.GetInt("Score").ToString();
        //*******This code is for updating for next level.*********//
        if (LevelManager.current_lvl >= PlayerPrefs.GetInt("unlocked_Level"))
        {
            PlayerPrefs.SetInt("unlocked_Level", PlayerPrefs.GetInt("unlocked_Level") + 1);
        }
        //*******End for updating for next level*******//
        int minute = (int)(tr.spent_Time / 60f);
        int second = (int)(tr.spent_Time % 60f);
        timeFormat = string.Format("{0:00}:{1:00}", minute, second);
        time_show.text = timeFormat;
        GameObject.Find("Main Camera").GetComponent<AudioSource>().enabled = false;
    }
    //Close_Objective_Screen//
    public void obj_dialogue()
    {   
        // Re-enables the Engine audio that LevelManager.enableLevel disabled while the objective
        // screen was shown.
        objective_dialogue.SetActive(false);
        Time.timeScale = 1;
        if (GameObject.Find("Engine"))
        {
            GameObject.Find("Engine").GetComponent<AudioSource>().enabled = true;
        }
    }
    private void CheckReview()
    {
        // The review prompt appears only when completing levels 2 and 6.
        if (LevelManager.level == 2 || LevelManager.level == 6)
        {
            GetComponent<ObjectiveDialogue>().ShowReview();
        }
    }
    //Play sound when button_press//
    public void button_sound()
    {
        GameObject.Find("Main Camera").GetComponent<AudioSource>().PlayOneShot(Button_sound);
    }
    /// <summary>
    /// Each control mode shows its own input widget, sets at most one of wheelcheck and tilt_check,
    /// and saves its code (1 wheel, 0 buttons, 2 tilt) for LevelManager and MainMenu.
    /// </summary>
    public void steering()
    {
        steering_wheel.SetActive(true);
        steer_buttons.SetActive(false);
        wheelcheck = true;
        tilt_check = false;
        PlayerPrefs.SetInt("steering_wheel", 1);
    }
    public void turn_Buttons()
    {
        steering_wheel.SetActive(false);
        steer_buttons.SetActive(true);
        wheelcheck = false;
        tilt_check = false;
        PlayerPrefs.SetInt("steering_wheel", 0);
    }
    public void check_levelfailed_or_reward()
    {
        // With the rewarded flag set the player is revived through _Video_Reward; otherwise the
        // death panel gives way to the failure panel.
        if (PluginsInitialization.isRewarded)
            _Video_Reward();
        else
            dead_canvas();
    }
    //Placing for level failed screen//
    public void failed_level()
    {
        // Mutes every AudioSource in the scene, not only the vehicles'; nothing here unmutes them,
        // so they stay muted until a scene load.
        a_s = FindObjectsOfType<AudioSource>();
        foreach (AudioSource a in a_s)
        {
            a.mute = true;
        }
        GameObject.FindWithTag("Player").GetComponent<VehicleAudio>().enabled = false;
        if (GameObject.FindWithTag("SecondPlayer"))
        {
            GameObject.FindWithTag("SecondPlayer").GetComponent<VehicleAudio>().enabled = false;
        }

        level_failed.SetActive(true);

        // Same mm:ss formatting as in levelComplete.
        int minute = (int)(tr.spent_Time / 60f);
        int second = (int)(tr.spent_Time % 60f);
        timeFormat = string.Format("{0:00}:{1:00}", minute, second);

        Debug.Log("time=" + timeFormat);
        failed_time.text = timeFormat;
        failed_score.text = PlayerPrefs.GetInt("Score").ToString();

        GameObject.Find("Main Camera").GetComponent<AudioSource>().enabled = false;
    }
    public void time_up()
    {
        // Unlike time_end, this leaves timeScale as it is, fills in the score and silences the
        // audio.
        times_up.SetActive(true);
        
        timeup_score.text = PlayerPrefs.GetInt("Score").ToString();
        GameObject.Find("Main Camera").GetComponent<AudioSource>().enabled = false;
        GameObject.FindWithTag("Player").GetComponent<VehicleAudio>().enabled = false;
        if (GameObject.FindWithTag("SecondPlayer"))
        {
            GameObject.FindWithTag("SecondPlayer").GetComponent<VehicleAudio>().enabled = false;
        }
    }
    //For doing all camera view configuration.//
    public void camera_View()
    {
        // Each press moves one step: 1 to 3 aim at objects named Camera1 to Camera3 at distance
        // and height 10, and 4 returns to a vehicle at 12 and resets counter, so the next press is
        // 1 again.
        counter += 1;
        if (counter == 1)
        {
            vcc.target = GameObject.Find("Camera1").transform;
            vcc.smoothFollowSettings.distance = 10f;
            vcc.smoothFollowSettings.height = 10f;
        }
        if (counter == 2)
        {
            vcc.target = GameObject.Find("Camera2").transform;
            vcc.smoothFollowSettings.distance = 10f;
            vcc.smoothFollowSettings.height = 10f;
        }
        if (counter == 3)
        {
            vcc.target = GameObject.Find("Camera3").transform;
            vcc.smoothFollowSettings.distance = 10f;
            vcc.smoothFollowSettings.height = 10f;
        }
        if (counter == 4)
        {
            // With camera_check set the Player target is skipped, so unless second_Vehicle also
            // holds, the camera stays on Camera3.
            if (!camera_check)
            {
                Camera.main.GetComponent<VehicleCameraController>().target = GameObject.FindWithTag("Player").transform;
                vcc.smoothFollowSettings.distance = 12f;
                vcc.smoothFollowSettings.height = 12f;
            }
            counter = 0;
            if (second_Vehicle && camera_check)
            {
                vcc.target = GameObject.Find("SecondPlayer").transform;
                counter = 0;
                vcc.smoothFollowSettings.distance = 12f;
                vcc.smoothFollowSettings.height = 12f;
            }
            // When the jeep is present it overrides the framing to a closer 7 and 5.
            if (GameObject.Find("Off Road Transporter Jeep"))
            {
                vcc.smoothFollowSettings.distance = 7f;
                vcc.smoothFollowSettings.height = 5f;
            }
        }
    }
    //For changing forward gear.//
    public void forward_gear()
    {
        // Puts the vehicle in reverse: the reverse button is shown and gear_Check cleared, so
        // MovementControls.forward then drives with −1 throttle.
        forward.SetActive(false);
        reverse.SetActive(true);
        gear_Check = false;
    }
    //For changing reverse gear.//
    public void reverse_gear()
    {
        // Back to forward: gear_Check true makes the throttle +1.
        reverse.SetActive(false);
        forward.SetActive(true);
        gear_Check = true;
    }
    //For Pressing Truck Dead//
    public void dead_canvas()
    {
        // Hides the death panel and shows the failure panel without the reward check.
        YouRdead.SetActive(false);
        failed_level();
    }
    public void tilt()
    {
        // Both on-screen steering widgets are hidden because the accelerometer steers.
        steer_buttons.SetActive(false);
        steering_wheel.SetActive(false);
        tilt_check = true;
        wheelcheck = false;
        PlayerPrefs.SetInt("steering_wheel", 2);
    }
}
