/*
 * Shows banner slot 0 or hides the banner each time this object is enabled, but only once the ad
 * plugin has initialized and ads are not removed.
 */
using UnityEngine;

public class Banner : MonoBehaviour
{
    public bool isBanner;
    void OnEnable()
    {
        if (PluginsInitialization.isPluginInitialized && PluginsInitialization.isRemoveAds == false)
        {
            if (isBanner)
            {
                ConsoliAds.Instance.ShowBanner(0);
            }
            else
            {
                ConsoliAds.Instance.HideBanner();
            }
        }
    }
}
