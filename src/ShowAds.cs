/*
 * Requests ads each time its object is enabled, once the plugin is initialized. Slot index 0 also
 * shows banner 0 and index 3 hides the banner. Every index shows the interstitial with that index
 * unless ads are removed.
 */
using UnityEngine;

public class ShowAds : MonoBehaviour
{
    public int index;
    void OnEnable()
    {
        if (index == 0 && PluginsInitialization.isPluginInitialized && PluginsInitialization.isRemoveAds == false)
        {
            ConsoliAds.Instance.ShowBanner(0);

        }
        // Unlike the other checks, this one ignores RemoveAds, so the banner is hidden for all
        // players.
        if (index == 3 && PluginsInitialization.isPluginInitialized)
        {
          ConsoliAds.Instance.HideBanner();
        }
        if (PluginsInitialization.isPluginInitialized && PluginsInitialization.isRemoveAds == false)
        {
            ConsoliAds.Instance.ShowInterstitial(index);
        }
    }

    /// <summary>
    /// Shows the interstitial on demand, with the same guards that OnEnable uses.
    /// </summary>
    public void TestingAd()
    {
        Debug.Log("222222222222222222222222222222222222222222222222222");
        if (PluginsInitialization.isPluginInitialized && PluginsInitialization.isRemoveAds == false)
        {
            Debug.Log("11111111111111111111111111111111");
            ConsoliAds.Instance.ShowInterstitial(index);
        }
    }
}
