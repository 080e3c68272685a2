/*
 * Runs the main menu. On start it turns the saved sound and steering choices into which buttons
 * are shown and hides the ad-removal button when that flag is set. It also sets timeScale back to
 * 1, since a paused level can return here while still frozen. The handlers save the SoundValue and
 * steering_wheel preferences that GameController and LevelManager read in the level scene, swap
 * the paired on and off buttons, and open or close the settings and exit panels.
 */
using EVP;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour {
	public GameObject exit_Screen;
    public GameObject settings;
    GameController gc;
    public AudioClip button_sound;
    public GameObject on_button, off_button,sound_on_button,sound_off_button;
    public GameObject turn_buttons_on;
    public GameObject turn_buttons_p;
    public GameObject steering_on;
    public GameObject steering_p;
    public GameObject tilt_on;
    public GameObject tilt_p;
    public GameObject removeads_btn;

	void Awake () {
	}
	void Start () {
        // SoundValue 1 means muted, so the off buttons show and the camera source is disabled. A
        // missing key reads as 0, so sound starts on.
        if (PlayerPrefs.GetInt("SoundValue") == 1)
        {
            GameObject.Find("Main Camera").GetComponent<AudioSource>().enabled = false;
            off_button.SetActive(true);
            on_button.SetActive(false);
            sound_off_button.SetActive(true);
            sound_on_button.SetActive(false);
        }
        else
            if (PlayerPrefs.GetInt("SoundValue") == 0)
            {
                GameObject.Find("Main Camera").GetComponent<AudioSource>().enabled = true;
                on_button.SetActive(true);
                sound_on_button.SetActive(true);
                off_button.SetActive(false);
                sound_off_button.SetActive(false);
            }
        // Only the highlight for the saved mode is shown; an unset key reads 0, the turn buttons.
        if (PlayerPrefs.GetInt("steering_wheel") == 0)
        {
            turn_buttons_p.SetActive(true);
            tilt_p.SetActive(false);
            steering_p.SetActive(false);
        }
        else
        if (PlayerPrefs.GetInt("steering_wheel") == 1)
        {
            steering_p.SetActive(true);
            turn_buttons_p.SetActive(false);
            tilt_p.SetActive(false);
        }
        else
        if(PlayerPrefs.GetInt("steering_wheel") == 2)
        {
            tilt_p.SetActive(true);
            turn_buttons_p.SetActive(false);
            steering_p.SetActive(false);
        }
		if (PluginsInitialization.isRemoveAds) 
		{
			remove_Ads ();
		}
		Time.timeScale = 1;
	}
	void Update(){
	}
    public void sound_off()
    {
        // Stores 0, which Start and GameController treat as sound on, and enables the camera
        // source.
        PlayerPrefs.SetInt("SoundValue", 0);
        GameObject.Find("Main Camera").GetComponent<AudioSource>().enabled = true;
        off_button.SetActive(false);
        sound_off_button.SetActive(false);
        on_button.SetActive(true);
        sound_on_button.SetActive(true);
    }
    public void sound_on()
    {
        // Stores 1, read elsewhere as sound off, and disables the camera source.
        PlayerPrefs.SetInt("SoundValue", 1);
        GameObject.Find("Main Camera").GetComponent<AudioSource>().enabled = false;
        on_button.SetActive(false);
        sound_on_button.SetActive(false);
        off_button.SetActive(true);
        sound_off_button.SetActive(true);
    }
    //Play sound when button_press//
    public void sound()
    {
        GameObject.Find("Main Camera").GetComponent<AudioSource>().PlayOneShot (button_sound);
    }
    //More Apps Button Code//
    public void moreapps()
    {
        // Opens the link only after the plugin reports it is initialized; otherwise the press does
        // nothing.
        if(PluginsInitialization.isPluginInitialized)
            Application.OpenURL(ConsoliAds.Instance.MoreFunURL());
    }
    //Exit Button//
    public void exit()
    {
        exit_Screen.SetActive(true);
    }
    //Rate Us//
    public void rate_Us()
    {
        if (PluginsInitialization.isPluginInitialized)
            Application.OpenURL(ConsoliAds.Instance.RateUsURL());
    }
    //Feedback//
    public void feedBack()
    {
        
    }
    //For Play Game//
    public void play()
    {
        Debug.Log("Play Enter");
        SceneManager.LoadScene (1);
    }
    public void remove_Ads()
    {
        removeads_btn.SetActive(false);
    }
    //Clicking yes to close the game.//
    public void yes_exit()
    {
        // Has no effect in the editor.
        Application.Quit();
    }
    //If user click exit button accidently//
    public void no_Button()
    {
        exit_Screen.SetActive(false);
    }
    //Settings Screen//
    public void Setting_screen()
    {
        settings.SetActive(true);
    }
    //Button to change to button configuration.//
    public void buttons()
    {
        // Each control choice saves its code (0 buttons, 1 wheel, 2 tilt), shows only its own
        // highlight and closes settings; LevelManager applies it at the next level start.
        PlayerPrefs.SetInt("steering_wheel", 0);
        turn_buttons_p.SetActive(true);
        tilt_p.SetActive(false);
        steering_p.SetActive(false);
        settings.SetActive(false);
    }
    //Button to change to steering wheel configuration.//
    public void steer()
    {
        PlayerPrefs.SetInt("steering_wheel", 1);
        steering_p.SetActive(true);
        turn_buttons_p.SetActive(false);
        tilt_p.SetActive(false);
        settings.SetActive(false);
    }
    //Button to change to tilting configuration.//
    public void tilting()
    {
        PlayerPrefs.SetInt("steering_wheel", 2);
        tilt_p.SetActive(true);
        turn_buttons_p.SetActive(false);
        steering_p.SetActive(false);
        settings.SetActive(false);
    }
    //Closing the game setting screen.//
    public void cross()
    {
        settings.SetActive(false);
    }
    //More Popular Games OnClick//
    public void GameLink(string str)
    {
        // Opens whatever URL the button passes in.
        Application.OpenURL(str);
    }
}
