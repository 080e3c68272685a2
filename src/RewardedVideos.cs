/*
 * Ties one rewarded-ad slot to the plugin. Enabling preloads slot index and subscribes GiveReward
 * to the completion event, and disabling unsubscribes. The shared isRewarded flag is cleared when
 * a video is shown and set when one completes.
 */
using UnityEngine;

public class RewardedVideos : MonoBehaviour
{

    public int index;

    void OnEnable()
    {
        if (PluginsInitialization.isPluginInitialized)
        {
            ConsoliAds.Instance.LoadRewarded(index);
        }
        // This subscribes even before initialization, so every enabled instance sets the shared
        // flag on any completed video.
        ConsoliAds.onRewardedVideoAdCompletedEvent += GiveReward;
    }

    public void showRewardedVideo()
    {
        if (PluginsInitialization.isPluginInitialized)        
        {
            ConsoliAds.Instance.ShowRewardedVideo(index);
            PluginsInitialization.isRewarded = false;
        }
       
    }

    public void GiveReward()
    {
        if (!PluginsInitialization.isRewarded)
        {
            PluginsInitialization.isRewarded = true;
            
        }
    }

    void OnDisable()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= GiveReward;
    }
}
