/*
 * Keeps an observable list of notification rows for the view. On construction it replays the
 * notifications MeterManager already holds, then subscribes to DlmsNotification messages for new
 * ones. Every add is marshalled onto the UI thread, so messages may arrive from any thread. Clear
 * empties both this list and the manager's store.
 */
using Avalonia.Threading;
using CommunityToolkit.Mvvm.Messaging;
using Dlms.InteractionLevel.DriverSystem.Services.Models;
using PrinoFen.Managers;
using System.Collections.ObjectModel;

namespace PrinoFen.ViewModels.Notification;

public class NotificationViewModel : PageModelBase
{
    public ObservableCollection<NotificationModel> Items { get; } = new ObservableCollection<NotificationModel>();

    public NotificationViewModel()
    {
        if (MeterManager.Instance.Notifications.Count > 0)
        {
            foreach (var notification in MeterManager.Instance.Notifications)
            {
                HandleNewNotification(notification);
            }
        }

        // The strong-reference messenger keeps this instance registered and alive until it is
        // explicitly unregistered.
        StrongReferenceMessenger.Default.Register<DlmsNotification>(this, (x, msg) =>
        {
            HandleNewNotification(msg);
        });
    }

    public void Clear()
    {
        Items.Clear();

        MeterManager.Instance.ClearNotifications();
    }

    private void HandleNewNotification(DlmsNotification notification)
    {
        Dispatcher.UIThread.Invoke(() => Items.Add(new NotificationModel(notification.Time.ToString(), notification.Value, notification.Serial)));
    }
}
