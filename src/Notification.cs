/*
 * Describes one local notification whose title and text are localization terms, translated on
 * every read. Its fire time is a stored base time plus a configured delay in hours, counted from
 * the current time when no base time is set. The static factories build no new objects: each one
 * chooses a type, finds the matching entry in the game config, stamps the base time onto it and
 * returns that same instance.
 */
using System;
using Velravex;

[Serializable]
public class Notification
{
    [LocalizationTerm("")]
    public string titleTerm;    
    [LocalizationTerm("")]
    public string textTerm;    
    public string largeIconId;
    public string smallIconId;
    public NotificationType type;
    public float delayHours;

    private DateTime? baseTime;
        
    public string Text
    {
        get { return VelravexLocalization.GetTranslation(textTerm, false); }
    }

    public string Title
    {
        get { return VelravexLocalization.GetTranslation(titleTerm, false); }
    }

    public DateTime GetFireTime()
    {
        return(baseTime ?? DateTime.Now).AddHours(delayHours);
    }

    public static Notification CreateMaxOfflineTimeNotification(DateTime maxOfflineTime)
    {
        return CreateNotification(NotificationType.MAX_OFFLINE_TIME, maxOfflineTime);
    }
    
    public static Notification CreateReminderNotification(DateTime? lastNotificationTime, int reminderNumber)
    {
        var type = NotificationType.REMINDER;

        // Numbers 1 and 2 select the second and third reminder; any other value, including 0 and
        // negatives, stays on the first.
        if (reminderNumber == 1)
        {
            type = NotificationType.REMINDER_SECOND;
        }

        if (reminderNumber == 2)
        {
            type = NotificationType.REMINDER_THIRD;
        }

        return CreateNotification(type, lastNotificationTime);
    }
    
    private static Notification CreateNotification(NotificationType type, DateTime? baseTime )
    {
        var notifications = GameService.GameConfig.notifications;
        var notification = notifications.Find(n => n.type == type);
        notification.baseTime = baseTime;
        
        return notification;
    }

    public static Notification CreateAdTimerNotification(DateTime timerDoneNotification)
    {
        return CreateNotification(NotificationType.AD_BONUS_DONE, timerDoneNotification);
    }
}
