/*
 * Shows a short message banner through one static instance: Show passes the call to the component
 * that last ran Awake, and does nothing if there is none. That component sets the text and an
 * optional icon, picks a red or green Spine skin, plays start and then end after 2.5 seconds, and
 * keeps the banner clickable only for that time. A new message stops the pending coroutine, so an
 * older timer cannot turn off clicks on the newer banner.
 */
using System.Collections;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class InfoText : MonoBehaviour
{
	private static InfoText i;
	public SkeletonGraphic spineAnim;
	public TextMeshProUGUI text;
	public Image icon;
	private CanvasGroup canvasGroup;
	private Coroutine waitAndDisableClick;
	private const float SHOW_DURATION = 2.5f;

	private void Awake()
	{
		i = this;
		canvasGroup = GetComponent<CanvasGroup>();
	}

	public static void Show(string text, InfoTextType type = InfoTextType.NEGATIVE, Sprite icon = null)
	{
		if (i != null)
		{
			i.OnShow(text, type, icon);
		}
	}

	private void OnShow(string info, InfoTextType type, Sprite icon)
	{
		if (waitAndDisableClick != null)
		{
			StopCoroutine(waitAndDisableClick);
		}

		this.icon.gameObject.SetActive(icon != null);
		if (icon != null)
		{
			this.icon.sprite = icon;
		}

		SetClicksEnabled(true);
		spineAnim.gameObject.SetActive(true);
		text.text = info;
		// Every type other than NEGATIVE uses the green skin.
		spineAnim.Skeleton.SetSkin(type != InfoTextType.NEGATIVE ? "green" : "red");
		spineAnim.AnimationState.SetAnimation(0, "start", false);
		spineAnim.AnimationState.AddAnimation(0, "end", false, SHOW_DURATION);
		waitAndDisableClick = StartCoroutine(WaitAndDisableClick());
	}

	private void SetClicksEnabled(bool enabled)
	{
		canvasGroup.interactable = enabled;
		canvasGroup.blocksRaycasts = enabled;
	}

	private IEnumerator WaitAndDisableClick()
	{
		yield return new WaitForSeconds(SHOW_DURATION);
		SetClicksEnabled(false);
	}

	public void Hide()
	{
		SetClicksEnabled(false);
		i.spineAnim.AnimationState.SetAnimation(0, "end", false);
	}
}
