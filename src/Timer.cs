using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    public Text timer;
    public float time;
    public float spent_Time;
    public float total_time;
    string timeFormat;
    GameController gc;
    bool once;


    void Start()
    {
        if (LevelManager.current_lvl <= 6)
        {
            Debug.Log("Enter");
            time = 240;
        }
        else
        {
            Debug.Log("elsetime enter");
            time = 300;
        }

        time = 600;

        // Keeps the starting value so spent_Time can be derived.
        total_time = time;

        gc = GameObject.Find("GameController").GetComponent<GameController>();
    }

    // Update is called once per frame
    void Update()
    {
        time -= Time.deltaTime;
        // For example, time 125.7 gives minute 2 and second 5, shown as "02:05".
        int minute=(int)(time / 60); //Divide the guiTime by sixty to get the minutes.
        int second=(int)(time%60);//Use the euclidean division for the seconds.
        timeFormat = string.Format("{0:00}:{1:00}",minute,second);
        timer.text = timeFormat;

        // Holds the seconds elapsed, which is the start value minus what is left.
        spent_Time = total_time - time;
        
        

        // Update keeps running at timeScale 0, so once time reaches zero this block repeats every
        // frame.
        if (time <= 0)
        {
            gc.control_Buttons.SetActive(false);
            gc.time_end();
            gc.pause_Button.SetActive(false);
            Time.timeScale = 0f;
        }
    }

    
}
