/*
 * Holds global ad-plugin flags. isPluginInitialized turns true when the plugin raises its
 * initialization-success event, which Awake subscribes to. isRemoveAds is stored in PlayerPrefs as
 * 1 or 0.
 */
using UnityEngine;

public class PluginsInitialization : MonoBehaviour
{
    public static bool isPluginInitialized = false;
    public static bool isRewarded = false;
    public static bool isConsent = false;
    public static bool isRemoveAds
    {
        get
        {
            // A missing key defaults to 0, so ads stay on until RemoveAds is set to 1.
            return PlayerPrefs.GetInt("RemoveAds", 0) == 1;
        }
        set
        {
            PlayerPrefs.SetInt("RemoveAds", value ? 1 : 0);
        }
    }
    void Awake()
    {
        RegisterEvents();
    }
    void RegisterEvents()
    {

        ConsoliAds.onConsoliAdsInitializationSuccess += onConsoliAdsInitialization;
    }

    void onConsoliAdsInitialization()
    {
        isPluginInitialized = true;
        Debug.Log("Plugins Initialized Successfully.....!!!");
    }
}
