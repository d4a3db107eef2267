/*
 * Keeps a button clickable only while a video ad is available, or always in dev builds, and
 * switches between a regular and a loading view. A click while it is not clickable shows a loading
 * message or a connection message.
 */
using UnityEngine;

public class AdButton : UIButton
{
	public GameObject regularView;

	public GameObject loadingView;

	protected virtual void Update()
	{
		if (Application.isPlaying)
		{
			IsClickable = GameConfig.isDevBuild || GameService.AdsManager.HasVideo();
			UpdateButtons();
		}
	}

	protected virtual void UpdateButtons()
	{
		if (Application.isPlaying)
		{
			// Offline, the regular view stays visible even when not clickable; the loading view
			// appears only while online and waiting for an ad.
			regularView.SetActive(IsClickable || !NetworkTools.HasNetworkConnection());
			loadingView.SetActive(!IsClickable && NetworkTools.HasNetworkConnection());
		}
	}

	public virtual void OnDisabledAdButtonClick()
	{
		if (NetworkTools.HasNetworkConnection())
		{
			InfoText.Show(GameService.GameConfig.translations.LoadingAdsText, InfoTextType.NEGATIVE, null);
		}
		else
		{
			InfoText.Show(GameService.GameConfig.translations.PleaseCheckConnectionText, InfoTextType.NEGATIVE, null);
		}
	}
}
