/*
 * Fills the boss-win screen with the base income, the multiplied income, the gem cost of doubling
 * and a localized title with a highlighted "X2". The ad button requests an ad for double boss
 * coins and shows a localized error if the ad fails.
 */
using TMPro;
using UnityEngine;
using Velravex;

public class WinBossResultAnimation : BossResultAnimation
{
    const string COINS_X2 = "<size=86><color=yellow>X2</color></size>";

    public TextMeshProUGUI incomeText;
    public TextMeshProUGUI doubleIncomeText;
    public TextMeshProUGUI gemsCostText;
    public TextMeshProUGUI getCoinsMultipiedText;

    [LocalizationTerm(null)]
    public string getCoinsMultipliedTerm;

    public void Init(double income)
    {
        var translatedFormat = VelravexLocalization.GetTranslation(getCoinsMultipliedTerm);
        // The translated term is a format pattern whose first placeholder receives the rich-text
        // "X2".
        getCoinsMultipiedText.text = string.Format(translatedFormat, COINS_X2);

        incomeText.text = NumberFormatter.FormatCoins(income, Currency.COINS);
        // Example: income 1000 with a multiplier of 2 shows 2000.
        doubleIncomeText.text = NumberFormatter.FormatCoins(income * GameService.GameConfig.bossIncomeMultiplier, Currency.COINS);
        gemsCostText.text = NumberFormatter.FormatCoins(GameService.GameConfig.doubleBossRewardCost, Currency.PREMIUM_CURRENCY);
    }

    public void OnAdClicked()
    {
        GameService.AdsManager.ShowAd(OnAdRewardSuccess, OnFailure, AdPurpose.BOSS_DOUBLE_COINS);
    }

    void OnFailure()
    {
        InfoText.Show(GameService.GameConfig.translations.AdShowErrorText, InfoTextType.NEGATIVE);
    }
}
