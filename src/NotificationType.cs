/// <summary>
/// Notification kinds with fixed numbers; REMINDER is 0 even though it is listed third.
/// </summary>
public enum NotificationType {
    MAX_OFFLINE_TIME = 1,
    AD_BONUS_DONE = 2,
    REMINDER = 0,
    REMINDER_SECOND = 3,
    REMINDER_THIRD = 4
}
