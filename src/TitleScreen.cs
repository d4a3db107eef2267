/*
 * Drives the title screen: a fill bar tracks asset loading until the game is created. Then the
 * loading view fades out, the loaded view fades in and the start button turns on. StartGame hands
 * off to the GameBootstrap that TitleScreenBootstrap assigns after instantiation.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TitleScreen : MonoBehaviour
{
	[HideInInspector]
	public GameBootstrap gameBootstrap;

	public Button startGameButton;
	public Button showDevPopupButton;
	public Image loadingImage;
	public CanvasGroup loadingView;
	public CanvasGroup loadedView;

	public string facebookURL;
	public string twitterURL;

	private bool isReadyToStart;
	
	void Start ()
	{
		GameService.AssetFactory.onLoadProgress += OnLoadProgress;
		loadedView.gameObject.SetActive(false);
		showDevPopupButton.gameObject.SetActive(false);
	}

	void OnDestroy()
	{
		// Also removed in Update once loading ends; removing an absent handler does nothing.
		GameService.AssetFactory.onLoadProgress -= OnLoadProgress;
	}

	void Update () {
		// isReadyToStart makes this switch run only once, on the first frame the game exists.
		if (GameService.GameState.isGameCreated && !isReadyToStart)
		{
			isReadyToStart = true;
			GameService.AssetFactory.onLoadProgress -= OnLoadProgress;
			loadedView.gameObject.SetActive(true);
			// Both fades last 0.25 s and run at the same time.
			loadedView.DOFade(1f, 0.25f);
			loadingView.DOFade(0f, 0.25f);
			startGameButton.interactable = true;
		}
	}
	
	public void StartGame()
	{
		GameService.AudioManager.PlayOneShot("tap_button");
		// Disabled at once so repeated taps cannot start the game twice.
		startGameButton.interactable = false;
		gameBootstrap.StartGame(false);
	}

	private void OnLoadProgress(float progress)
	{
		loadingImage.fillAmount = progress;
	}

	public void OnFacebookClick()
	{
		Application.OpenURL(facebookURL);
	}

	public void OnTwitterClick()
	{
		Application.OpenURL(twitterURL);
	}
}
