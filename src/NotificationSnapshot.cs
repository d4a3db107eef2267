/*
 * Serializable record of one notification, storing its id as a string together with its type.
 */
using System;

[Serializable]
public class NotificationSnapshot
{
    public string notificationId;
    public NotificationType type;

    /// <summary>
    /// Parses the stored id back to an int; for example, "12" gives 12, and text that isn't a valid
    /// int gives null.
    /// </summary>
    public int? IdAsString()
    {
        int n;
        bool isNumeric = int.TryParse(notificationId, out n);
        if (!isNumeric) return null;
        return n;
    }

    public NotificationSnapshot(int id, NotificationType type)
    {
        this.notificationId = id.ToString();
        this.type = type;
    }
}
