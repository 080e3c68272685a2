using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// Level selection screen: hides lock icons up to the unlocked level and loads the game scene once
/// a level is picked.
/// </summary>
public class LevelSelection : MonoBehaviour {
	LevelManager lv;
	public GameObject[] LockedLevel; // Getting array of levels icon//
	public int level; // For storing levels//
	int val = -1; // For storing levels val//
	public bool levelCheck; // For checking levels select or not//
	//For Level Locks//
	public GameObject lock_level;

	public GameObject loading;
	public AudioClip button_sound;
	void Start () {
		
		level = PlayerPrefs.GetInt ("unlocked_Level");
		unlocked_Level (level);
		Debug.Log ("level" + level);					
		if (PlayerPrefs.GetInt("SoundValue") == 1)
		{
			GameObject.Find("Main Camera").GetComponent<AudioSource>().enabled = false;
		}
		else
			if (PlayerPrefs.GetInt("SoundValue") == 0)
			{
				GameObject.Find("Main Camera").GetComponent<AudioSource>().enabled = true;
			}
	}
	//Play sound when button_press//
	public void sound()
	{
		GameObject.Find("Main Camera").GetComponent<AudioSource>().PlayOneShot (button_sound);
	}
	void Awake(){
	}
	public void play()
	{
		SceneManager.LoadScene (1);
	}
	public void selectLevels(int val){
		// This condition is true for every int, so any value passed in is accepted as the level.
		if (LevelManager.level >= 0 || LevelManager.level <=9) {
			LevelManager.level = val;
			Debug.Log ("Level=" + LevelManager.level);
			levelCheck = true;
		}
	}
	//For hiding level images on the basis of level val//
	public void unlocked_Level(int val){
		for (int i = 0; i < LockedLevel.Length; i++) {
			// Inclusive: an unlocked value of 0 still opens the first level, and value n opens n
			// plus 1 icons.
			if (i <= val) {
				LockedLevel [i].SetActive(false);
			}
		}
	}
	public void select_Level(){
		// Loading is blocked until a level button has been pressed on this screen.
		if (levelCheck) {
			loading.SetActive(true);
			SceneManager.LoadScene (2);
		} else
			Debug.Log ("Please select level");
		
	}
	public void back()
	{
		SceneManager.LoadScene (0);
	}
	//calling locked level for locks//
	public void locked_level()
	{
		lock_level.SetActive (true);
	}
	//For disabling lock level dialogue//
	public void lock_ok()
	{
		lock_level.SetActive (false);
	}
}
