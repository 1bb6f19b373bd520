// Stand-in for the ironSource ads SDK: logs what it is asked. A rewarded video, once the SDK is
// initialised, plays at once and raises the SDK's events in their order around an app pause; an
// interstitial is ready one second after it was loaded and is used up when shown.
using System;
using UnityEngine;

public class IronSourcePlacement
{
    public string placementName = "DefaultRewardedVideo";
}

public class IronSourceError
{
    public string description;
    public IronSourceError(string description) { this.description = description; }
}

public static class IronSourceAdUnits
{
    public const string REWARDED_VIDEO = "rewardedvideo";
    public const string INTERSTITIAL = "interstitial";
}

public static class IronSourceEvents
{
    public static event Action onRewardedVideoAdOpenedEvent;
    public static event Action onRewardedVideoAdClosedEvent;
    /// <summary>
    /// This stub never raises it, while the ironSource SDK raises it when a rewarded video becomes
    /// available or stops being so.
    /// </summary>
    public static event Action<bool> onRewardedVideoAvailabilityChangedEvent;
    public static event Action onRewardedVideoAdStartedEvent;
    public static event Action onRewardedVideoAdEndedEvent;
    public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
    public static event Action<IronSourceError> onRewardedVideoAdShowFailedEvent;

    internal static void PlayRewardedVideo()
    {
        EngineHost.SendToAll("OnApplicationPause", true);
        onRewardedVideoAdOpenedEvent?.Invoke();
        onRewardedVideoAdStartedEvent?.Invoke();
        onRewardedVideoAdEndedEvent?.Invoke();
        onRewardedVideoAdRewardedEvent?.Invoke(new IronSourcePlacement());
        onRewardedVideoAdClosedEvent?.Invoke();
        EngineHost.SendToAll("OnApplicationPause", false);
    }

    internal static void FailRewardedVideo(string why) => onRewardedVideoAdShowFailedEvent?.Invoke(new IronSourceError(why));

    internal static void Clear()
    {
        onRewardedVideoAdOpenedEvent = null;
        onRewardedVideoAdClosedEvent = null;
        onRewardedVideoAvailabilityChangedEvent = null;
        onRewardedVideoAdStartedEvent = null;
        onRewardedVideoAdEndedEvent = null;
        onRewardedVideoAdRewardedEvent = null;
        onRewardedVideoAdShowFailedEvent = null;
    }
}

public class IronSource
{
    public static readonly IronSource Agent = new IronSource();

    bool initialised;
    float interstitialLoadedAt = -1f;

    internal void Reset()
    {
        initialised = false;
        interstitialLoadedAt = -1f;
        IronSourceEvents.Clear();
    }

    public void init(string appKey, params string[] adUnits)
    {
        initialised = true;
        Console.WriteLine("[ironSource] init " + appKey + " (" + string.Join(", ", adUnits) + ")");
    }

    public void validateIntegration() => Console.WriteLine("[ironSource] integration checked");

    public void loadInterstitial()
    {
        interstitialLoadedAt = Time.time;
        Console.WriteLine("[ironSource] interstitial loading");
    }

    public bool isInterstitialReady() => initialised && interstitialLoadedAt >= 0f && Time.time - interstitialLoadedAt >= 1f;

    /// <summary>
    /// Nothing is shown even when no interstitial is ready; the call only clears the load, so
    /// isInterstitialReady turns false.
    /// </summary>
    public void showInterstitial()
    {
        interstitialLoadedAt = -1f;
        Console.WriteLine("[ironSource] interstitial shown");
    }

    public void showRewardedVideo()
    {
        Console.WriteLine("[ironSource] rewarded video " + (initialised ? "shown" : "not available"));
        if (initialised) IronSourceEvents.PlayRewardedVideo();
        else IronSourceEvents.FailRewardedVideo("not initialised");
    }
}
