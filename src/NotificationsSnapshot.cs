/*
 * Serializable save record that copies a list of notification records into an array.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class NotificationsSnapshot
{
    public NotificationSnapshot[] values;

    public NotificationsSnapshot(List<NotificationSnapshot> notifications)
    {
        values = notifications.ToArray();
    }
}
