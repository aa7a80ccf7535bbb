/*
 * Shows Unity Ads video placements and turns a finished rewarded video into a reward chosen by
 * flags held on other singletons. Awake sets Instance and copies the Inspector's Android IDs into
 * static fields, so other scripts and the static entry points reach this object only after Awake
 * has run. The rewarded entry points check network reachability and placement readiness, then show
 * "rewardedVideo" with HandleShowResult as the callback. That callback ends a second chance that
 * was not finished, and on a finished video GiveRewardToUser picks free coins, doubling or a scene
 * reload from UI_Manager and GameManager flags.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;


public class ShowAdd : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; if several instances exist, the last one to run Awake overwrites it.
    /// </summary>
    public static ShowAdd Instance;
    public string AppIdAndroid;
    public string AppIdIOS;

    public string AndroidBannerId;
    public string AndroidInterstitialId;
    public string AndroidAdmobRewardedVideo;

    public string IosBannerId;
    public string IosInterstitialId;
    public string IosAdmobRewardedVideo;
    public string AndroidUnityAdId;
    public string IosUnityAdId;
    /// <summary>
    /// These statics are filled in Awake from the Android fields only.
    /// </summary>
    public static string bannerId;
    public static string interstitiaId;
    public static string admobRewardedVideo;
    public static string unityId;
    public static string APP_ID;
    public Button rewardedButton;
    bool flag;

    /// <summary>
    /// Marks that the pending rewarded video was started for a second chance; HandleShowResult
    /// reads it and clears it when the result is not Finished.
    /// </summary>
    public bool isSecondChanceGet = false;

    void Awake()
    {
        Instance = this;
        bannerId = AndroidBannerId;
        interstitiaId = AndroidInterstitialId;
        unityId = AndroidUnityAdId;
        admobRewardedVideo = AndroidAdmobRewardedVideo;
        APP_ID = AppIdAndroid;
    }

    void Start ()
    {
        flag = true;
        isSecondChanceGet = false;
        if (PlayerPrefs.GetInt("BuyAds")!=1)
        {
        }
    }

    void Update ()
    {
    }

    void RequestRewardBasedVideo()
    {
        string adUnitId = admobRewardedVideo;
    }


  
    public static void ShowAddBanner()
    {

    }
    void InitializeBanner()
    {
       string idBanner = bannerId;
    }
    public static void HideBanner()
    {

    }


    static void requestInterstial()
    {
       string idInterstial = interstitiaId;
         
        Debug.Log("Interstitial Showed!");
    }
    public static void showInterstitial()
    {
        // When the "video" placement is not ready, requestInterstial only reads the ID and logs,
        // so no ad is shown.
        if (Advertisement.IsReady("video"))
        {
            Advertisement.Show("video");
        }
        else
        {
            requestInterstial();
        }
    }
  

    /// <summary>
    /// Returns true only when some network is reachable and the "rewardedVideo" placement reports
    /// ready.
    /// </summary>
    public bool IsRewardedAdAvailable()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (Advertisement.IsReady("rewardedVideo"))
            {
                return true;
            }
            else
            {
                return false;
            }

        }
        else
        {
            return false;
        }
    }
    public void ShowRewardedVideo()
    {
        
        // With no network, the internet panel opens and nothing else runs.
        if (Application.internetReachability == NetworkReachability.NotReachable )
        {
            gamePlayScript.instance.internetPanelDialog.SetActive(true);
            return;
        }
        // Online but no ready ad also opens the panel; the block below then finds the ad not ready
        // as well, unless readiness changes between the calls.
        if (Application.internetReachability != NetworkReachability.NotReachable && !IsRewardedAdAvailable())
        {
            gamePlayScript.instance.internetPanelDialog.SetActive(true);
        }

        if (Application.internetReachability != NetworkReachability.NotReachable && IsRewardedAdAvailable())
        { 
            if (Advertisement.IsReady("rewardedVideo"))
            {
                var options = new ShowOptions { resultCallback = HandleShowResult };
                Advertisement.Show("rewardedVideo", options);
            }
            else
            {
                gamePlayScript.instance.internetPanelDialog.SetActive(true);
            }
        }

    }
    public void ShowRewardedVideoForSecondChance()
    {
        // Offline or not-ready calls do nothing, so the second-chance dialog stays open.
        if (Application.internetReachability != NetworkReachability.NotReachable && IsRewardedAdAvailable())
        {
            if (Advertisement.IsReady("rewardedVideo"))
            {
                // These flags are set before the video plays, so they stay set even if it is
                // skipped or fails; HandleShowResult then ends the run.
                PlayerPrefs.SetInt("videoShowed", 1);
                gamePlayScript.instance.isUserRewarded = true;
                gamePlayScript.instance.secondChanceDialog.SetActive(false);
                var options = new ShowOptions { resultCallback = HandleShowResult};
                // Set just before Show, so that HandleShowResult knows this result belongs to a
                // second chance.
                isSecondChanceGet = true;
                Advertisement.Show("rewardedVideo", options);
            }
        }
     
        else
        {

        }
    }
    public void ShowRewardedVideoForDoubleCoins()
    {
        // The reward itself depends on the UI_Manager flags that GiveRewardToUser reads, so they
        // need to be set before the video finishes.
        if (Application.internetReachability != NetworkReachability.NotReachable && IsRewardedAdAvailable())
        {
            if (Advertisement.IsReady("rewardedVideo"))
            {
                var options = new ShowOptions { resultCallback = HandleShowResult };
                Advertisement.Show("rewardedVideo", options);
            }
        }

        else
        {

        }
    }
    public void ShowRewardedVideoForFreeCoins()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable && IsRewardedAdAvailable())
        {
            if (Advertisement.IsReady("rewardedVideo"))
            {
                var options = new ShowOptions { resultCallback = HandleShowResult };
                Advertisement.Show("rewardedVideo", options);
            }
        }

        else
        {

        }
    }
    /// <summary>
    /// Shows the default placement with no callback, so no reward follows.
    /// </summary>
    public void TestAd()
    {
        Advertisement.Show();
    }
    public void TestAd2()
    {
        Advertisement.Show("rewardedVideo");
    }
    /// <summary>
    /// These handlers only print; nothing in this class subscribes them.
    /// </summary>
    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoLoaded event received");
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args )
    {
        MonoBehaviour.print(
            "HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        MonoBehaviour.print(
            "HandleRewardBasedVideoStarted event received");
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
       
        MonoBehaviour.print(
             "HandleRewardBasedVideoClosed event received");
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print(
            "HandleRewardBasedVideoLeftApplication event received");
    }
    void HandleShowResult(ShowResult result)
    {
        // A second-chance video that is skipped or fails grants nothing: the run ends as if the
        // offer had been skipped.
        if (isSecondChanceGet && result != ShowResult.Finished)
        {
            // A single assignment clears both the local flag and GameManager's, so a later
            // finished video does not fall into the second-chance branch of GiveRewardToUser.
            GameManager.IsUserSecondChance = isSecondChanceGet = false;
            gamePlayScript.instance.secondChanceSkipBtnFun(gamePlayScript.instance.secondChanceDialog);
        }
        // A skipped or failed second chance runs both the block above and its case below; Failed
        // also opens the internet panel.
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("-----------------------------Video completed - Offer a reward to the player-----------------------");
                 PlayerPrefs.SetInt("rewarded", 1);
                GiveRewardToUser();
                break;

            case ShowResult.Skipped:
                Debug.LogWarning("------------------------Video was skipped - Do NOT reward the player-------------------------------");
                break;
            case ShowResult.Failed:
                {
                    Debug.Log("---------------------------------Video failed to show-------------------------------------");
                   
                    gamePlayScript.instance.internetPanelDialog.SetActive(true);
                    break;
                }
        }

    }

    /// <summary>
    /// The branches are checked in order and at most one applies: free coins, then doubling, then
    /// second chance. If no flag is set, a finished video gives nothing.
    /// </summary>
    void GiveRewardToUser()
    {
        if (UI_Manager.instance.isWatchVideoForFreeCoins)
        {
            int myScore = PlayerPrefs.GetInt("myCurrentScore");
            // Free coins add 100 to the stored score, so 250 becomes 350, and the label is redrawn
            // from the stored value.
            myScore += 100;
            PlayerPrefs.SetInt("myCurrentScore",myScore);
            gamePlayScript.instance.buyingParticles.Play();
            gamePlayScript.instance.pointsText.text = gamePlayScript.AbbrevationUtility.AbbreviateNumber_float(PlayerPrefs.GetInt("myCurrentScore"));
            UI_Manager.instance.isWatchVideoForFreeCoins = false;
        }
        else if (UI_Manager.instance.isWatchVideoForDouble)
        {
            // The x2 button is disabled before the score changes, so doubling is not offered
            // again.
            gamePlayScript.instance.x2Button.GetComponent<Button>().interactable = false;
            // The value to double comes from the on-screen label converted back by
            // AbbreviateNumber_string, not from PlayerPrefs; int.Parse throws if that conversion
            // yields a non-integer string.
            int myScoreCurrent = int.Parse(gamePlayScript.AbbrevationUtility.AbbreviateNumber_string(gamePlayScript.instance.pointsText.text));
            // Zero becomes 2 rather than staying 0, so 0 gives 2 and 40 gives 80. The
            // multiplication is unchecked int arithmetic, so values above int.MaxValue / 2 wrap
            // negative.
            if (myScoreCurrent == 0)
            {
                myScoreCurrent = 2;
            }
            else
            {
                myScoreCurrent = myScoreCurrent * 2;
            }
            PlayerPrefs.SetInt("myCurrentScore", myScoreCurrent);
            gamePlayScript.instance.buyingParticles.Play();
            gamePlayScript.instance.pointsText.text = gamePlayScript.AbbrevationUtility.AbbreviateNumber_float(myScoreCurrent);
            UI_Manager.instance.isWatchVideoForDouble = false;
            UI_Manager.instance.gameScoreText.text = gamePlayScript.instance.pointsText.text;
        }
        else if (GameManager.IsUserSecondChance)
        {
            // The second chance reloads gamePlayScene; the static flag and the PlayerPrefs key are
            // set before the load, so they carry into the new scene.
            GameManager.isGameRestart = true;
            PlayerPrefs.SetInt("isUserRewarded", 1);
            Application.LoadLevel("gamePlayScene");
        }
    
    }
}
