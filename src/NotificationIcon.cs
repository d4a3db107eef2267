/*
 * Shows or hides a notification badge by toggling its Image, starting hidden on Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotificationIcon : MonoBehaviour
{
	private Image image;

	private void Awake()
	{
		image = GetComponent<Image>();
		ShowNotification(false);
	}

	public void ShowNotification(bool show)
	{
		if (image != null)
		{
			image.enabled = show;
		}
	}
}
