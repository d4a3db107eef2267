/*
 * One analytics event parameter: which field it fills and its value as text.
 */
public class EventDescription
{
	public EventDescriptionField eventDescriptionField;
	public string description;

	public EventDescription(EventDescriptionField eventDescriptionField, string description)
	{
		this.eventDescriptionField = eventDescriptionField;
		this.description = description;
	}
}
