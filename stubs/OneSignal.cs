// Stand-in for the OneSignal push SDK: it starts and takes the handler, but receives no pushes.
public class OneSignal
{
    public delegate void NotificationOpened(OSNotificationOpenedResult result);

    public static OneSignal StartInit(string appId, string googleProjectNumber) => new();
    public OneSignal HandleNotificationOpened(NotificationOpened handler) => this;
    public void EndInit() { }
}

public class OSNotificationOpenedResult { public OSNotification notification; }
public class OSNotification { public OSNotificationPayload payload; }
public class OSNotificationPayload { public string title; }
