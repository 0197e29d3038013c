/*
 * Keeps one ad object alive across scene loads, initialises the ads service with the Android game
 * ID, and shows a rewarded video on request. The outcome goes to WController's instance: a
 * finished video counts as success, while a skip, a failure or a placement that is not ready count
 * as failure.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class RewardAds : MonoBehaviour
{
    private string androidRewardGameId = "YOUR_ANDROID_GAME_ID";
    private string iOSRewardGameId = "YOUR_IOS_GAME_ID";

    private bool testMode = false;
    private string rewardGameId;

    public static RewardAds instance;

    /// <summary>
    /// The first instance becomes the shared one and survives scene loads; later copies, created
    /// when a scene is loaded again, destroy themselves.
    /// </summary>
    void Awake(){
        if( instance == null ){
            instance = this;
            DontDestroyOnLoad(gameObject);
        } else if( this != instance ){
            Destroy(gameObject);
        }
    }

    void Start(){
        rewardGameId = androidRewardGameId;
        InitUnityRewardAds();
    }

    /// <summary>
    /// Initialises only when an ID is set, the platform supports ads and the service is not yet
    /// initialised; otherwise it just logs why.
    /// </summary>
    void InitUnityRewardAds()
    {
        if (string.IsNullOrEmpty(rewardGameId))
        {
            Debug.LogError("Failed to initialize Unity Reward Ads. Game ID is null or empty.");
        }
        else if (!Advertisement.isSupported)
        {
            Debug.LogWarning("Unable to initialize Unity Reward Ads. Platform not supported.");
        }
        else if (Advertisement.isInitialized)
        {
            Debug.Log("Unity Reward Ads is already initialized.");
        }
        else
        {
            Debug.Log(string.Format("Initialize Unity Reward Ads using Game ID {0} with Test Mode {1}.", rewardGameId, (testMode) ? "enabled" : "disabled"));
            Advertisement.Initialize(rewardGameId, testMode);
        }
    }

    public void CallRewarded(){

        string myPlacementId = "rewardedVideo";

        ShowOptions options = new ShowOptions();
        // HandleShowResult receives the outcome after the video closes, not during this call.
        options.resultCallback = HandleShowResult;

        // If the placement is not ready nothing is shown and the failure is reported at once.
        if (Advertisement.IsReady(myPlacementId))
        {
            Advertisement.Show(myPlacementId, options);
        }
        else
        {
            Debug.Log("Unity Ads not ready !"); 
            WController.instance.Fail();
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("Video completed. User rewarded.");
                WController.instance.Success();
                break;
            case ShowResult.Skipped:
                Debug.LogWarning("Video was skipped.");
                WController.instance.Fail();
                break;
            case ShowResult.Failed:
                Debug.LogError("Video failed to show.");
                WController.instance.Fail();
                break;
        }
    }
}
