/*
 * Shows the level picked by the static level index, which LevelSelection and
 * GameController.nextLevel set before loading. On start it applies the saved steering mode through
 * GameController and records current_lvl. It then enables only the matching levels entry, shows
 * the objective screen, disables the Engine audio and freezes time until the objective dialogue
 * closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour {
	public static int level = 0;
	public GameObject[] levels;
	GameController gc;
	public static int current_lvl;
	int n;
    public int steerwheel;
    ObjectiveDialogue objd;
    public GameObject objective_screen;
	void Awake () {
		
	}
	void Start(){
        objd = GameObject.Find("GameController").GetComponent<ObjectiveDialogue>();

        steerwheel = PlayerPrefs.GetInt("steering_wheel");
		n = PlayerPrefs.GetInt ("Levels");
		gc = GameObject.Find ("GameController").GetComponent <GameController>();
		enableLevel (level);
	}
	void Update () {
	
	}
	private void enableLevel(int val){
        if(steerwheel == 1)
        {
            Debug.Log("Steer wheel");
            gc.steering();
        }
        if(steerwheel == 0)
        {
            Debug.Log("Turn Buttons");
            gc.turn_Buttons();
        }
        if(steerwheel == 2)
        {
            Debug.Log("Tilt");
            gc.tilt();
        }
		current_lvl = val;
		PlayerPrefs.SetInt ("current_lvl", current_lvl);
		// If level falls outside the array, every level is disabled and no objective screen
		// appears.
		for (int i = 0; i < levels.Length; i++) {
			if (val == i) {
				levels [i].SetActive (true);
                objective_screen.SetActive(true);
                if (GameObject.Find("Engine"))
                {
                    GameObject.Find("Engine").GetComponent<AudioSource>().enabled = false;
                }

                Time.timeScale = 0;
                objd.dialogues(level);
			} else {
				levels [i].SetActive (false);
			}

		}
	}
	
}
