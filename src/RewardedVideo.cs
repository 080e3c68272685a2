/*
 * Keeps a static flag telling whether a rewarded video has loaded: Awake resets it to false and
 * VideoLoaded sets it to true.
 */
using UnityEngine;
using UnityEngine.Advertisements;



public class RewardedVideo : MonoBehaviour
{

    /// <summary>
    /// Static, so any script can read it, and a newly awakened instance clears it for all readers.
    /// </summary>
    public static bool isVideoLoaded;
    void Awake()
    {
        isVideoLoaded = false;
    }

    // Use this for initialization
    void Start()
    {

        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void VideoLoaded()
    {

        isVideoLoaded = true;
    }

    public void VideoComplete()
    {
  

    }

    public void VideoFailed()
    {


    }
    public void VideoFailedToShow()
    {

    }

    public void ShowVideo()
    {
       

    }

    public void CloseVideo(GameObject obj)
    {
     
    }
}
