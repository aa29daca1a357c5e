// Stand-in for the OneSignal Unity SDK 2.x (push notifications, not rebuilt). EndInit subscribes the device
// with one device id: the setting ONESIGNAL_DEVICE_ID, else an id made once for the run. A notification
// reaches the game only through OneSignal.DeliverPush, which the start's push command calls.
using System;
using System.Collections.Generic;
using OneSignalPush.MiniJSON;

public class OSNotification
{
    /// <summary>Same order as OneSignal.OSInFocusDisplayOption, which decides it while the game is in focus.</summary>
    public enum DisplayType { None, InAppAlert, Notification }

    public DisplayType displayType;
    public OSNotificationPayload payload;
}

public class OSNotificationPayload
{
    public string title;
    public string body;
    public Dictionary<string, object> additionalData;
}

public class OSNotificationOpenedResult
{
    public OSNotification notification;
}

/// <summary>Never raised: permission and subscription do not change after EndInit.</summary>
public class OSPermissionStateChanges { }

/// <summary>Never raised: permission and subscription do not change after EndInit.</summary>
public class OSSubscriptionStateChanges { }

public class OSSubscriptionState
{
    public bool subscribed;
    public string userId;
}

public class OSPermissionSubscriptionState
{
    public OSSubscriptionState subscriptionStatus;
}

public static class OneSignal
{
    public enum LOG_LEVEL { NONE, FATAL, ERROR, WARN, INFO, DEBUG, VERBOSE }

    public enum OSInFocusDisplayOption { None, InAppAlert, Notification }

    public delegate void NotificationReceived(OSNotification notification);

    public delegate void NotificationOpened(OSNotificationOpenedResult result);

    public delegate void PermissionObservable(OSPermissionStateChanges stateChanges);

    public delegate void SubscriptionObservable(OSSubscriptionStateChanges stateChanges);

    public class UnityBuilder
    {
        internal NotificationReceived received;

        public UnityBuilder HandleNotificationReceived(NotificationReceived inNotificationReceivedDelegate)
        {
            received = inNotificationReceivedDelegate;
            return this;
        }

        /// <summary>Never called back: no notification is tapped here.</summary>
        public UnityBuilder HandleNotificationOpened(NotificationOpened inNotificationOpenedDelegate) { return this; }

        public void EndInit() { builder = this; }
    }

    static UnityBuilder builder;
    static readonly string deviceId = Environment.GetEnvironmentVariable("ONESIGNAL_DEVICE_ID") ?? Guid.NewGuid().ToString();

#pragma warning disable CS0067
    public static event PermissionObservable permissionObserver;
    public static event SubscriptionObservable subscriptionObserver;
#pragma warning restore CS0067

    public static OSInFocusDisplayOption inFocusDisplayType { get; set; } = OSInFocusDisplayOption.InAppAlert;

    public static void SetLogLevel(LOG_LEVEL inLogLevel, LOG_LEVEL inVisualLevel) { }

    public static UnityBuilder StartInit(string appID, string googleProjectNumber = null) { return new UnityBuilder(); }

    public static void EnableSound(bool enable) { }

    public static void EnableVibrate(bool enable) { }

    public static void ClearOneSignalNotifications() { }

    /// <summary>Subscribed once EndInit has run, with the device's id.</summary>
    public static OSPermissionSubscriptionState GetPermissionSubscriptionState()
    {
        bool subscribed = builder != null;
        return new OSPermissionSubscriptionState { subscriptionStatus = new OSSubscriptionState { subscribed = subscribed, userId = subscribed ? deviceId : null } };
    }

    /// <summary>
    /// The start's push command: a push {"title":..,"body":..,"additionalData":{..}} arrives while the game is
    /// in focus and goes to the received handler that EndInit registered (none before EndInit).
    /// </summary>
    public static void DeliverPush(string json)
    {
        var push = (Dictionary<string, object>)Json.Deserialize(json);
        var notification = new OSNotification
        {
            displayType = (OSNotification.DisplayType)inFocusDisplayType,
            payload = new OSNotificationPayload
            {
                title = push.TryGetValue("title", out object title) ? title as string : null,
                body = push.TryGetValue("body", out object body) ? body as string : null,
                additionalData = push.TryGetValue("additionalData", out object data) ? data as Dictionary<string, object> : null,
            },
        };
        if (builder != null && builder.received != null) StandIn.Engine.Guard(() => builder.received(notification));
    }
}
