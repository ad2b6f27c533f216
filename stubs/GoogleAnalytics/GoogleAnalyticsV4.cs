// Stand-in for the Google Analytics v4 plugin (GoogleAnalyticsV4, HitBuilder, AppViewHitBuilder: screens, events, timings; one printed line per hit), written from the game's callers.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tracker; the game instantiates it from the "GAv4" resource, and the copy becomes the instance when it wakes.
/// </summary>
public class GoogleAnalyticsV4 : MonoBehaviour
{
    public static GoogleAnalyticsV4 instance;

    private void Awake()
    {
        instance = this;
    }

    public void LogScreen(AppViewHitBuilder _builder)
    {
        Debug.Log("[GAv4] screen " + _builder.ScreenName + _builder.Describe());
    }

    public void LogEvent(string _eventCategory, string _eventAction, string _eventLabel, long _value)
    {
        Debug.Log("[GAv4] event " + _eventCategory + "/" + _eventAction + "/" + _eventLabel + " " + _value);
    }

    public void LogTiming(string _timingCategory, long _timingInterval, string _timingName, string _timingLabel)
    {
        Debug.Log("[GAv4] timing " + _timingCategory + "/" + _timingName + "/" + _timingLabel + " " + _timingInterval + "ms");
    }
}

public abstract class HitBuilder<T> where T : HitBuilder<T>
{
    private readonly List<string> fields = new List<string>();

    public T SetCustomDimension(int _dimensionNumber, string _value)
    {
        fields.Add(" cd" + _dimensionNumber + "=" + _value);
        return (T)this;
    }

    public T SetCustomMetric(int _metricNumber, string _value)
    {
        fields.Add(" cm" + _metricNumber + "=" + _value);
        return (T)this;
    }

    internal string Describe()
    {
        return string.Concat(fields);
    }
}

public class AppViewHitBuilder : HitBuilder<AppViewHitBuilder>
{
    internal string ScreenName { get; private set; }

    public AppViewHitBuilder SetScreenName(string _screenName)
    {
        ScreenName = _screenName;
        return this;
    }
}
