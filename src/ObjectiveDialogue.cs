/*
 * Drives a level's dialogue panels. It writes the objective text for a level index into a Text
 * field, shows the review and final screens, and opens links. The rate-us link comes from the ad
 * plugin and opens only after the plugin reports initialization.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectiveDialogue : MonoBehaviour
{
    /// <summary>
    /// Indexed directly by the level number given to dialogues, from 0 to 9.
    /// </summary>
    public string[] objective = new string[10]{
        "Drive the Truck Down to the Hill without droping the rocks",
        "Take the Logging Truck to the given destination shown on the map",
        "Pick up a Person from the site and drop him to Home",
        "Take Animals to the given destination",
        "Drive the Army Truck to the given location shown on Map",
        "Take the Oil Truck to its destination",
        "Take the Hinge Truck to the Up Hill to drop some material at the site",
        "Drive the Dump Truck and Logging Truck to the site",
        "Drive Off Road Jeep to pick up a person and the drop him to its home",
        "Drive Hinge Truck to its destination"};
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public Text obj;
    /// <summary>
    /// The review screen is hidden even when the plugin is not initialized and no link opens.
    /// </summary>
    public void Like()
    {
        if(PluginsInitialization.isPluginInitialized)
        {
            Application.OpenURL(ConsoliAds.Instance.RateUsURL());
        }
        ReviewScreen.SetActive(false);
    }
    public void Dismiss()
    {
        ReviewScreen.SetActive(false);
    }
    public GameObject ReviewScreen;
    public GameObject FinalScreen;
    public void ShowReview()
    {
        ReviewScreen.SetActive(true);
    }
    public void ShowFinalScreen()
    {
        FinalScreen.SetActive(true);
    }
    public void SelectGame(string str)
    {
        Application.OpenURL(str);
    }
    /// <summary>
    /// Copies objective[lvl] into the text field. Any lvl outside 0 to 9 matches no branch and
    /// leaves the previous text in place. For example, lvl 3 shows the animal transport objective.
    /// </summary>
    public void dialogues(int lvl)
    {
        if(lvl == 0)
        {
            obj.text = objective[0];
        }
        else if (lvl == 1)
        {
            obj.text = objective[1];
        }
        else if (lvl == 2)
        {
            obj.text = objective[2];
        }
        else if (lvl == 3)
        {
            obj.text = objective[3];
        }
        else if (lvl == 4)
        {
            obj.text = objective[4];
        }
        else if (lvl == 5)
        {
            obj.text = objective[5];
        }
        else if (lvl == 6)
        {
            obj.text = objective[6];
        }
        else if (lvl == 7)
        {
            obj.text = objective[7];
        }
        else if (lvl == 8)
        {
            obj.text = objective[8];
        }
        else if (lvl == 9)
        {
            obj.text = objective[9];
        }
    }
}
