/*
 * Popup that shows the coins earned offline and offers a rewarded ad to double them. Init puts
 * both amounts into the localized coins template, each wrapped in a color tag. The double button
 * calls the ads manager; on success the stored amount is added to the vault and the popup closes,
 * and on failure the button is enabled again and an error is shown.
 */
using TMPro;
using UnityEngine;
using Velravex;

public class OfflineProductionPopup : Popup
{
	public TextMeshProUGUI doubleProductionText;
	public TextMeshProUGUI offlineProductionText;
	public AdButton doubleProductionButton;
	private double offlineProduction;
	[LocalizationTerm("")]
	public string coinsTerm;
	private string COLOR = "<color=#FFE300>{0}</color>";

	public void Init(double offlineProduction)
	{
		string currency = VelravexLocalization.GetTranslation(coinsTerm).ConvertHighlightToColour(GameService.GameConfig.textHilightColorHash);
		this.offlineProduction = offlineProduction;
		// The localized template's {0} slot receives the colored number: the raw amount for one
		// text and twice it for the other.
		string offlineProductionString = string.Format(COLOR, NumberFormatter.FormatNumber(offlineProduction, true));
		string doubleProductionString = string.Format(COLOR, NumberFormatter.FormatNumber(offlineProduction * 2, true));
		offlineProductionText.SetText(string.Format(currency, offlineProductionString));
		doubleProductionText.SetText(string.Format(currency, doubleProductionString));
	}

	public void OnDoubleCoinsClick()
	{
		// Disable the button to prevent further clicks until the ad is finished or failed.
		doubleProductionButton.interactable = false;

		GameService.AdsManager.ShowAd(OnDoubleCoinsEarned, OnShowAdFailure, AdPurpose.OFFLINE_PRODUCTION_DOUBLE);
	}

	private void OnShowAdFailure()
	{
		// Re-enable the button, so that the player can try with another ad.
		doubleProductionButton.interactable = true;
		InfoText.Show(GameService.GameConfig.translations.AdShowErrorText);
	}

	private void OnDoubleCoinsEarned()
	{
		GameService.Vault.Add(offlineProduction);
		GameService.PopupsManager.Close(this);
	}
}
