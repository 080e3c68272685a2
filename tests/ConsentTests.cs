using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ConsentTests
{
    [Fact]
    public void Ok_initializes_the_ads_plugin()
    {
        PlayerPrefs.Open(null);
        PluginsInitialization.isPluginInitialized = false;
        SceneManager.builders = new System.Action[] { () =>
        {
            new GameObject("PluginsInitialization").AddComponent<PluginsInitialization>();
            new GameObject("UserConsent").AddComponent<UserConsent>();
        } };
        SceneManager.LoadScene(0);
        SceneManager.EndFrame();

        GameObject.Find("UserConsent").SendMessage("Ok");

        Assert.True(PluginsInitialization.isPluginInitialized);
        Assert.Equal(1, PlayerPrefs.GetInt("UserConsent"));
        Assert.Null(GameObject.Find("UserConsent"));
    }
}
