// Stand-in for Stan's Assets' Android local notifications (AndroidNotificationManager, AndroidNotificationBuilder, LocalNotificationTemplate), written from the game's callers.
//
// Scheduled notifications are kept in a list in memory, which LoadPendingNotifications returns;
// a notification counts as fired once its time has passed. The host sets AppLaunchNotificationId
// (default -1: not launched from a notification), which LocadAppLaunchNotificationId reports.
using System;
using System.Collections.Generic;
using SA.Common.Pattern;
using UnityEngine;

public class AndroidNotificationBuilder
{
    internal readonly int Id;
    internal readonly string Title;
    internal readonly string Message;
    internal readonly int Time;
    internal bool Silent;

    /// <summary>
    /// A notification shown _time seconds from now.
    /// </summary>
    public AndroidNotificationBuilder(int _id, string _title, string _message, int _time)
    {
        Id = _id;
        Title = _title;
        Message = _message;
        Time = _time;
    }

    public void SetSilentNotification()
    {
        Silent = true;
    }
}

public class LocalNotificationTemplate
{
    internal LocalNotificationTemplate(int _id, string _message, DateTime _fireDate)
    {
        id = _id;
        message = _message;
        fireDate = _fireDate;
    }

    public int id { get; }
    public string message { get; }
    public DateTime fireDate { get; }

    public bool IsFired
    {
        get { return DateTime.Now >= fireDate; }
    }
}

public class AndroidNotificationManager : Singleton<AndroidNotificationManager>
{
    private readonly List<LocalNotificationTemplate> scheduled = new List<LocalNotificationTemplate>();

    /// <summary>
    /// Host-facing: the id of the notification the app was launched from, or -1.
    /// </summary>
    public int AppLaunchNotificationId = -1;

    public event Action<int> OnNotificationIdLoaded;

    public int ScheduleLocalNotification(AndroidNotificationBuilder _builder)
    {
        var notification = new LocalNotificationTemplate(_builder.Id, _builder.Message,
            DateTime.Now.AddSeconds(_builder.Time));
        scheduled.RemoveAll(_n => _n.id == _builder.Id);
        scheduled.Add(notification);
        Debug.Log("[Notifications] scheduled " + _builder.Id + " at " + notification.fireDate + ": " + _builder.Title + " - " + _builder.Message +
                  (_builder.Silent ? " (silent)" : string.Empty));
        return _builder.Id;
    }

    /// <summary>
    /// The scheduled notifications; only those not yet fired unless _includeAll.
    /// </summary>
    public List<LocalNotificationTemplate> LoadPendingNotifications(bool _includeAll = false)
    {
        return scheduled.FindAll(_n => _includeAll || !_n.IsFired);
    }

    public void CancelAllLocalNotifications()
    {
        Debug.Log("[Notifications] cancelled all (" + scheduled.Count + ")");
        scheduled.Clear();
    }

    public void LocadAppLaunchNotificationId()
    {
        Debug.Log("[Notifications] launch notification id " + AppLaunchNotificationId);
        OnNotificationIdLoaded?.Invoke(AppLaunchNotificationId);
    }
}
