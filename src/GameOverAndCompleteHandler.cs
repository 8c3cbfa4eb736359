/*
 * Ends a play session on a loss or a win. It shows an ad (Unity Ads if one is ready, otherwise an
 * AdMob interstitial followed by a new load), hides the configured objects, then turns on the
 * matching panel and its parent. A win also stores a completion flag in PlayerPrefs for the
 * selected level. Other scripts reach the handler through the static Instance.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
public class GameOverAndCompleteHandler : MonoBehaviour
{
    public GameObject GameOver, GameComplete, RateUsPanel;

    /// <summary>
    /// Entries left null in the inspector are skipped by DisableObj.
    /// </summary>
    public GameObject[] GameObjectsWhichYouWantTo_Disable;
    public static GameOverAndCompleteHandler Instance;
    // Use this for initialization
    void Start () {
        // Instance stays unset until Start runs, and each later handler's Start replaces it.
        Instance = this;
    }
	
	public void GameOverFunc()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else
        {
            // Here no Unity ad was ready, so AdMob is shown and then asked to load again.
            AdmobAd.Instance().ShowInterstitialAd();
            AdmobAd.Instance().LoadInterstitialAd(true);
        }
        DisableObj();
        // The parent is enabled as well, because an active panel under an inactive parent would
        // stay hidden.
        GameOver.transform.parent.gameObject.SetActive(true);
        GameOver.gameObject.SetActive(true);
    }

    public void GameCompleteFunc()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else
        {
            AdmobAd.Instance().ShowInterstitialAd();
            AdmobAd.Instance().LoadInterstitialAd(true);
        }
        // For example, LevelSelected 3 sets Level3Completed to 1. Any value outside 1 to 10,
        // including the default 0 for a missing key, records nothing.
        if (PlayerPrefs.GetInt("LevelSelected") == 1)
        {
            PlayerPrefs.SetInt("Level1Completed", 1);
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 2)
        {
            PlayerPrefs.SetInt("Level2Completed", 1);
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 3)
        {
            PlayerPrefs.SetInt("Level3Completed", 1);
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 4)
        {
            PlayerPrefs.SetInt("Level4Completed", 1);
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 5)
        {
            PlayerPrefs.SetInt("Level5Completed", 1);
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 6)
        {
            PlayerPrefs.SetInt("Level6Completed", 1);
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 7)
        {
            PlayerPrefs.SetInt("Level7Completed", 1);
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 8)
        {
            PlayerPrefs.SetInt("Level8Completed", 1);
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 9)
        {
            PlayerPrefs.SetInt("Level9Completed", 1);
        }
        else if (PlayerPrefs.GetInt("LevelSelected") == 10)
        {
            PlayerPrefs.SetInt("Level10Completed", 1);
        }
        DisableObj();
        GameComplete.transform.parent.gameObject.SetActive(true);
        GameComplete.gameObject.SetActive(true);
    }

    void OverPanel()
    {
        Destroy(GameOver.GetComponent<Image>());
        // The panel needs at least two children, since GetChild(1) reads the second.
        GameOver.transform.GetChild(1).gameObject.SetActive(true);
    }

    void CompletePanel()
    {
        Destroy(GameComplete.GetComponent<Image>());
        GameComplete.transform.GetChild(1).gameObject.SetActive(true);
    }

    public void DisableObj()
    {
        // Only SetActive(false) is applied, so these objects can be turned back on later.
        for (int i = 0; i < GameObjectsWhichYouWantTo_Disable.Length; i++)
        {
            if (GameObjectsWhichYouWantTo_Disable[i] != null)
            {
                GameObjectsWhichYouWantTo_Disable[i].gameObject.SetActive(false);
            }
        }
    }

}
