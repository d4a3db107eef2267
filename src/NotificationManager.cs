/*
 * Base for platform-specific notification schedulers. Subclasses do the actual registration,
 * cancellation and snapshot save and restore, while this class keeps the player's on/off choice in
 * PlayerPrefs and checks it before every registration. The choice defaults to on when nothing is
 * stored, and turning it off cancels everything already scheduled through the subclass.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class NotificationManager
{
    private const string REMINDER_CHANNEL_ID = "reminder_channel";

    private const string MAX_OFFLINE_TIME_CHANNEL_ID = "max_offline_time";

    private const string AD_BONUS_TIME_OVER_CHANNEL_ID = "ad_bonus_channel";

    private const string NOTIFICATIONS_ON_KEY = "notifications_on";

    public bool NotificationsOn
    {
        // Any stored value of 1 or more reads as on; the setter only ever writes 0 or 1.
        get { return PlayerPrefs.GetInt(NOTIFICATIONS_ON_KEY, 1) >= 1; }
        set
        {
            PlayerPrefs.SetInt(NOTIFICATIONS_ON_KEY, value ? 1 : 0);
            if (value == false)
            {
                CancelAllNotifications();
            }
        }
    }

    /// <summary>
    /// Maps each notification type to a channel. The three reminder types share one channel id,
    /// name and description, while the offline-time and ad-bonus types each have their own.
    /// </summary>
    protected List<ChannelDescription> descriptions = new List<ChannelDescription>()
    {
        new ChannelDescription(
            REMINDER_CHANNEL_ID, 
            "Inactivity Reminder", 
            "Reminds you when you haven't played a certain amount of time", 
            NotificationType.REMINDER
        ), 

        new ChannelDescription(
            REMINDER_CHANNEL_ID, 
            "Inactivity Reminder",
            "Reminds you when you haven't played a certain amount of time", 
            NotificationType.REMINDER_SECOND
        ), 

        new ChannelDescription(
            REMINDER_CHANNEL_ID, 
            "Inactivity Reminder",
            "Reminds you when you haven't played a certain amount of time", 
            NotificationType.REMINDER_THIRD
        ), 

        new ChannelDescription(
            MAX_OFFLINE_TIME_CHANNEL_ID, 
            "Max Offline Time Reminder",
            "Shows up when max offline production time is up", 
            NotificationType.MAX_OFFLINE_TIME
        ), 

        new ChannelDescription(
            AD_BONUS_TIME_OVER_CHANNEL_ID, 
            "Production Bonus Time Reminder", 
            "Shows up when production bonus time is up",
            NotificationType.AD_BONUS_DONE
        ),
    };
    
    public virtual void Init(){}
    
    public abstract void ApplySnapshot(NotificationsSnapshot snapshot);

    public abstract NotificationsSnapshot TakeSnapshot();
    
    public abstract void CancelAllNotifications();
    
    /// <summary>
    /// While notifications are off the request is dropped, not stored, so it is not scheduled later
    /// when they are switched back on.
    /// </summary>
    public void RegisterNotification(Notification notification)
    {
        if (!NotificationsOn)
        {
            return;
        }

        DoRegisterNotification(notification);
    }

    
    public virtual void AskForNotificationPermission(){}

    
    protected abstract void DoRegisterNotification(Notification notification);
}
