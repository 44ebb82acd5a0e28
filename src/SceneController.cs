using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.Analytics;
using System.Collections.Generic;

/// <summary>
/// Controls loading and sceniering.
/// </summary>
public class SceneController : MonoBehaviour
{
    public static SceneController s_Instance { get; private set; }


    /// <summary>
    /// Current level id.
    /// </summary>
    public static int s_CurrentLevelID;


    /// <summary>
    /// Reload dirty flag.
    /// </summary>
    public static bool s_ReloadingDirtyFlag;


    /// <summary>
    /// Reloading amount. 
    /// </summary>
    public static int s_ReloadingAmount;

    public static float s_AdLoaderTimeout = 3f;

    /// <summary>
    /// Must be nonzero, or the modulo in LoadAds throws DivideByZeroException.
    /// </summary>
    public static int s_ReloadingAdsInterval = 3;

    private static AsyncOperation sceneLoading;

    void Awake()
    {
        if (!s_Instance)
        {
            s_Instance = this;
        }
    }

    private AsyncOperation m_Async;

    public static void LoadLevel(int levelID)
    {
        // Goes through the Loader scene. The reload count restarts at 0, so the first play of a
        // level meets the ad check in LoadAds.
        AdMob_Manager.Instance.HideBanner(false);
        s_ReloadingDirtyFlag = false;
        s_ReloadingAmount = 0;
        s_CurrentLevelID = levelID;
        SceneManager.LoadScene("Loader");
    }

    // Load next level by incrementing s_CurrentLevelID.
    public static void LoadNextLevel()
    {
        LoadLevel(s_CurrentLevelID + 1);
    }

    /// <summary>
    /// Loads gameplay. Gameplay is level scene, so loads scene by s_CurrentLevelID.
    /// </summary>
    public static void LoadGameplay()
    {
        Analytics.CustomEvent("loadedScene", new Dictionary<string, object>()
        {
            {  "sceneName",  "Gameplay"}
        });

        Analytics.CustomEvent("levelStarted", new Dictionary<string, object>
        {
            { "levelID", s_CurrentLevelID }
        });

        GoogleAnalytics.Instance.LogScreen("Level" + s_CurrentLevelID.ToString());

        PersistentPool.Resolve<AudioController>().Pause();
        Debug.Log("LoadGameplay");
        // Started by name on s_Instance, so a SceneController must have run Awake before this is
        // called.
        s_Instance.StartCoroutine("LoadAds");
        
    }

    private IEnumerator LoadAds()
    {
        // With an interval of 3, reload counts 0, 3 and 6 show an interstitial, while 1, 2, 4 and
        // 5 go straight to the level. The wait ends when the ad stops loading or after
        // s_AdLoaderTimeout seconds.
        if (s_ReloadingAmount % s_ReloadingAdsInterval == 0)
        {
            AdMob_Manager.Instance.ShowInterstitial();
            var startTime = Time.time;
            while (AdMob_Manager.Instance.IntIsLoading && Time.time - startTime < s_AdLoaderTimeout)
            {
                yield return null;
            }
            Debug.Log("Show interstitial");
                
            

            //We show interstitial from here. Interstitial can be called only from main thread. We use coroutine as a part of main thread.


            //When interstitial is shown, we need to stop it.
            AdMob_Manager.Instance.CancelInterstitial();
            yield return null;
        }

        System.GC.Collect();
        // Level scenes are named by their ID; level 5 loads scene "5".
        SceneManager.LoadScene(s_CurrentLevelID.ToString());
        yield return null;
    }

    /// <summary>
    /// Loads level selector.
    /// </summary>
    public static void LoadLevelSelector()
    {
        IAS_Manager.Instance.ResetMainBanners();
        AdMob_Manager.Instance.ShowBanner();

        Analytics.CustomEvent("loadedScene", new Dictionary<string, object>()
        {
            {  "sceneName",  "LevelSelector"}
        });

        GoogleAnalytics.Instance.LogScreen("LevelSelector");

        PersistentPool.Resolve<AudioController>().Play();
        SceneManager.LoadScene("LevelSelector");
    }

    /// <summary>
    /// Loads main menu.
    /// </summary>
    public static void LoadMainMenu()
    {
        AdMob_Manager.Instance.ShowBanner();

        Analytics.CustomEvent("loadedScene", new Dictionary<string, object>()
        {
            {  "sceneName",  "MainMenu"}
        });

        GoogleAnalytics.Instance.LogScreen("MainMenu");

        PersistentPool.Resolve<AudioController>().Play();
        SceneManager.LoadScene("MainMenu");
    }

    /// <summary>
    /// Loads main menu asynchronously.
    /// Can be used for future features.
    /// </summary>
    /// <param name="finish">Flag determing main menu should be shown.</param>
    public static void LoadMainMenuAsync(bool finish = false)
    {
        // Call first with false to preload with activation held, later with true to switch.
        // Without a preload it loads synchronously.
        if (finish)
        {
            AdMob_Manager.Instance.ShowBanner();

            Analytics.CustomEvent("loadedScene", new Dictionary<string, object>()
            {
                {  "sceneName",  "MainMenu"}
            });

            GoogleAnalytics.Instance.LogScreen("MainMenu");

            if (sceneLoading != null)
            {
                sceneLoading.allowSceneActivation = true;
            }
            else
            {
                LoadMainMenu();
            }
        }
        else
        {
            sceneLoading = SceneManager.LoadSceneAsync("MainMenu");
            sceneLoading.allowSceneActivation = false;
        }
    }

    /// <summary>
    /// Reloads gameplay by incrementing s_CurrentLevelID and setting s_ReloadingDirtyFlag to true.
    /// These two variables controls level reloading for endless play.
    /// </summary>
    public static void ReloadGameplay()
    {
        // s_CurrentLevelID is left unchanged. Only the reload count grows, and that count feeds
        // the ad interval.
        s_ReloadingDirtyFlag = true;
        s_ReloadingAmount++;
        LoadGameplay();
    }
}
