/*
 * Shows a consent panel until the player accepts. When the UserConsent key is already 1, enabling
 * the object hides it and initializes the ad plugin at once. Ok records consent, initializes the
 * plugin and hides the panel.
 */
using UnityEngine;

public class UserConsent : MonoBehaviour
{
    public string policey = "http://www.studio.example/privacypolicy.html";
    
    void OnEnable()
    {
        // GetInt returns 0 for a missing key, so on a first launch the panel is shown.
        if (PlayerPrefs.GetInt("UserConsent") == 0)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
            ConsoliAds.Instance.initialize(true);
        }
    }
    public void PrivacyPolicy()
    {
        Application.OpenURL(policey);
    }
    public void Ok()
    {
        PluginsInitialization.isConsent = true;
        ConsoliAds.Instance.initialize(true);
        gameObject.SetActive(false);
        PlayerPrefs.SetInt("UserConsent", 1);
    }
}
