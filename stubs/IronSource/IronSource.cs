// Stand-in for the IronSource ads SDK (IronSource, IronSourceEvents, IronSourceAdUnits, IronSourcePlacement, IronSourceError: rewarded videos), written from the game's callers.
//
// No ad network here: a rewarded video is available, and showing one at once raises
// onRewardedVideoAdRewardedEvent (with the placement shown) and then onRewardedVideoAdClosedEvent.
// Every call prints one line.
using System;
using UnityEngine;

public class IronSource
{
    private static readonly IronSource agent = new IronSource();

    private bool rewardedVideoAvailable = true;

    public static IronSource Agent
    {
        get { return agent; }
    }

    public void init(string _appKey, params string[] _adUnits)
    {
        Debug.Log("[IronSource] init " + _appKey + " " + string.Join(",", _adUnits));
    }

    public void validateIntegration()
    {
        Debug.Log("[IronSource] validateIntegration");
    }

    public bool isRewardedVideoAvailable()
    {
        Debug.Log("[IronSource] isRewardedVideoAvailable: " + rewardedVideoAvailable);
        return rewardedVideoAvailable;
    }

    public bool isBannerPlacementCapped(string _placementName)
    {
        Debug.Log("[IronSource] isBannerPlacementCapped " + _placementName + ": False");
        return false;
    }

    public void showRewardedVideo(string _placementName)
    {
        Debug.Log("[IronSource] showRewardedVideo " + _placementName);
        if (!rewardedVideoAvailable)
        {
            IronSourceEvents.RaiseShowFailed(new IronSourceError(509, "No ads to show"));
            return;
        }
        IronSourceEvents.RaiseRewarded(new IronSourcePlacement(_placementName));
        IronSourceEvents.RaiseClosed();
    }
}

/// <summary>
/// The SDK's callbacks as static events. The game adds the component to a GameObject before init.
/// </summary>
public class IronSourceEvents : MonoBehaviour
{
    public static event Action onRewardedVideoAdOpenedEvent;
    public static event Action onRewardedVideoAdClosedEvent;
    public static event Action onRewardedVideoAdStartedEvent;
    public static event Action onRewardedVideoAdEndedEvent;
    public static event Action<bool> onRewardedVideoAvailabilityChangedEvent;
    public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
    public static event Action<IronSourceError> onRewardedVideoAdShowFailedEvent;

    internal static void RaiseRewarded(IronSourcePlacement _placement)
    {
        onRewardedVideoAdRewardedEvent?.Invoke(_placement);
    }

    internal static void RaiseClosed()
    {
        onRewardedVideoAdClosedEvent?.Invoke();
    }

    internal static void RaiseShowFailed(IronSourceError _error)
    {
        onRewardedVideoAdShowFailedEvent?.Invoke(_error);
    }
}

public static class IronSourceAdUnits
{
    public const string REWARDED_VIDEO = "rewardedvideo";
}

public class IronSourcePlacement
{
    private readonly string placementName;

    public IronSourcePlacement(string _placementName)
    {
        placementName = _placementName;
    }

    public string getPlacementName()
    {
        return placementName;
    }
}

public class IronSourceError
{
    private readonly int code;
    private readonly string description;

    public IronSourceError(int _code, string _description)
    {
        code = _code;
        description = _description;
    }

    public int getErrorCode()
    {
        return code;
    }

    public override string ToString()
    {
        return code + ": " + description;
    }
}
