/*
 * Starts the ironSource SDK with rewarded video and interstitial units and connects its
 * rewarded-video events. A finished video sets a flag. The rewarded event reports success to
 * AdsManager at once and clears the flag. When the app resumes from pause, AdsManager is told if the
 * flag is still set, and the flag is then cleared.
 */
using UnityEngine;

public class IronSourceHandler : MonoBehaviour
{
    private static IronSourceHandler _instance;

    private bool videoWatchedSuceesfully = false;
    /// <summary>
    /// Falls back to searching the scene when Awake has not run yet.
    /// </summary>
    public static IronSourceHandler Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<IronSourceHandler>();
            }

            return _instance;
        }
    }
    private void Awake()
    {
        _instance = this;
    }
    void Start()
    {
        Init();
    }
    void Init()
    {
        //Initialize IronSource SDK
        IronSource.Agent.init(AdsManager.Instance.IronSourceId, IronSourceAdUnits.REWARDED_VIDEO, IronSourceAdUnits.INTERSTITIAL);
        IronSource.Agent.validateIntegration();

        IronSourceEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
        IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += RewardedVideoAvailabilityChangedEvent;
        IronSourceEvents.onRewardedVideoAdStartedEvent += RewardedVideoAdStartedEvent;
        IronSourceEvents.onRewardedVideoAdEndedEvent += RewardedVideoAdEndedEvent;
        IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;
    }
    void RewardedVideoAdOpenedEvent()
    {
        Debug.Log("Reached Here......................RewardedVideoAdOpenedEvent");
    }
    void RewardedVideoAdClosedEvent()
    {
        Debug.Log("Reached Here......................RewardedVideoAdClosedEvent");
    }
    void RewardedVideoAvailabilityChangedEvent(bool available)
    {
    }
    void RewardedVideoAdStartedEvent()
    {
        Debug.Log("Reached Here......................RewardedVideoAdStartedEvent");
    }
    void RewardedVideoAdEndedEvent()
    {
        // The ended event sets this flag, and the rewarded event and OnApplicationPause clear it.
        videoWatchedSuceesfully = true;
        Debug.Log("Reached Here......................RewardedVideoAdEndedEvent");
    }
    void RewardedVideoAdRewardedEvent(IronSourcePlacement ssp)
    {
        videoWatchedSuceesfully = false;
        Debug.Log("Reached Here......................RewardedVideoAdRewardedEvent");
        //Show Video Code.....Reward
        AdsManager.Instance.VideoRewardSuccess();
    }
    void RewardedVideoAdShowFailedEvent(IronSourceError error)
    {
        Debug.Log("Reached Here......................No Video Show Other");
    }

    public void LoadInterstitial()
    {
        Debug.Log("Reached Here......................Load Interstitial");
        IronSource.Agent.loadInterstitial();
    }
    public void ShowIntersitial()
    {
        if (IronSource.Agent.isInterstitialReady())
        {
            Debug.Log("Iron Interstitial Ready");
            IronSource.Agent.showInterstitial();
        }
        else
        {
            // When no ironSource interstitial is ready, a skippable Unity ad is shown instead.
            UnityVideoHandler.Instance.ShowSkippableAd();
        }
    }
    public void ShowInterstitial2()
    {
        // Readiness is checked right after the load request; if nothing is ready, a rewarded video
        // with RewardType.None is shown in its place.
        LoadInterstitial();
        if (IronSource.Agent.isInterstitialReady())
        {
            Debug.Log("Iron Interstitial Ready");
            IronSource.Agent.showInterstitial();
        }
        else
        {
            AdsManager.Instance.ShowRewardedVideo(RewardType.None);
        }
    }

    //Video Ad
    public void LoadVideoAd()
    {
    }

    void OnApplicationPause(bool pause)
    {
        // Only a resume (pause == false) is handled. The flag is cleared on every resume, so one
        // watched video is reported by this path at most once.
        if (!pause)
        {
            if (videoWatchedSuceesfully)
            {
                AdsManager.Instance.VideoRewardSuccess();
            }
            videoWatchedSuceesfully = false;
        }
    }
}
