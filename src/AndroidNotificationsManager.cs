/*
 * Tracks scheduled Android notifications as id-and-type snapshots. DoRegisterNotification sends
 * each notification on the channel of its type's description and records the returned id.
 * TakeSnapshot and ApplySnapshot save and restore that list. CancelAllNotifications cancels each
 * recorded id before clearing everything. Init registers the channels named in descriptions.
 */
using System.Collections.Generic;
using System.Linq;
using Unity.Notifications.Android;

public class AndroidNotificationsManager : NotificationManager
{
    private List<NotificationSnapshot> notifications = new List<NotificationSnapshot>();

    public override void ApplySnapshot(NotificationsSnapshot snapshot)
    {
        notifications.Clear();
        // A null values array counts as empty, so the list simply ends up cleared.
        notifications.AddRange(snapshot.values ?? new NotificationSnapshot[0]);
    }

    public override NotificationsSnapshot TakeSnapshot()
    {
        return new NotificationsSnapshot(notifications);
    }

    public override void CancelAllNotifications()
    {
        notifications.ForEach(CancelNotification);
        notifications.Clear();
        AndroidNotificationCenter.CancelAllNotifications();
    }

    private void CancelNotification(NotificationSnapshot notification)
    {
        // Snapshots without an id are skipped; only the system-wide cancel below reaches them.
        int? id = notification.IdAsString();
        if (id != null)
        {
            AndroidNotificationCenter.CancelNotification((int) id);
        }
    }

    public override void Init()
    {
        var definedChannels = descriptions
            .Select(d => d.channelId)
            .Distinct()
            .ToList();

        var defaultChannels = AndroidNotificationCenter
            .GetNotificationChannels()
            .ToList()
            .Select(ch => ch.Id)
            .ToList();

        // If even one described channel is missing, every described channel is registered again,
        // not just the missing ones.
        var allChannelsRegistered = definedChannels
            .TrueForAll(ch => defaultChannels.Contains(ch));

        if (!allChannelsRegistered)
        {
            foreach (var desc in descriptions)
            {
                var channel = new AndroidNotificationChannel()
                {
                    Id = desc.channelId,
                    Name = desc.channelName,
                    Importance = Importance.High,
                    Description = desc.description,
                };

                AndroidNotificationCenter.RegisterNotificationChannel(channel);
            }
        }
    }

    protected override void DoRegisterNotification(Notification notification)
    {
        // The channel comes from the first description whose type equals the notification's type.
        int id = AndroidNotificationCenter.SendNotification(ToAndroidNotification(notification),
            descriptions.Find(d => d.type == notification.type).channelId);

        notifications.Add(new NotificationSnapshot(id, notification.type));
    }

    private AndroidNotification ToAndroidNotification(Notification notification)
    {
        return new AndroidNotification()
        {
            Title = notification.Title,
            Text = notification.Text,
            FireTime = notification.GetFireTime(),
            LargeIcon = notification.largeIconId,
            SmallIcon = notification.smallIconId,
        };
    }
}
