namespace PrinoFen.ViewModels.Notification;

/// <summary>
/// One notification pushed by a meter.
/// </summary>
public class NotificationModel
{
    public NotificationModel(string time, string value, string serial)
    {
        Timestamp = time;
        Event = value;
        Serial = serial;
    }

    public string Timestamp { get; }

    public string Event { get; }

    public string Serial { get; }
}
