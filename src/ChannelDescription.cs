/// <summary>
/// Value type that holds a notification channel's id, display name, description and
/// NotificationType, all set by its constructor.
/// </summary>
public struct ChannelDescription
{
	public string channelId;
	public string channelName;
	public string description;
	public NotificationType type;

	public ChannelDescription(string channelId, string channelName, string description, NotificationType type)
	{
		this.channelId = channelId;
		this.channelName = channelName;
		this.description = description;
		this.type = type;
	}
}
