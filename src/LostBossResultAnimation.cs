/*
 * Fills the lost-boss result screen after the base setup runs: a localized offer of extra battle
 * time, and the gem cost of that time.
 */
using TMPro;
using UnityEngine;
using Velravex;

public class LostBossResultAnimation : BossResultAnimation
{
    string COLOR_TEXT_FORMAT = "<color=yellow>{0}</color>";

    public TextMeshProUGUI descriptionText;
    public TextMeshProUGUI gemsCostText;

    [LocalizationTerm(null)]
    public string addExtraTimeTerm;

    protected override void Start()
    {
        base.Start();

        string translationFormat = VelravexLocalization.GetTranslation(addExtraTimeTerm);
        // Example: with 30 additional seconds this gives "<color=yellow>30</color>", which becomes
        // the first argument of the translated term.
        string additionalText = string.Format(COLOR_TEXT_FORMAT, GameService.GameConfig.battleAdditionalSeconds);

        descriptionText.SetText(string.Format(translationFormat, additionalText));
        gemsCostText.SetText(NumberFormatter.FormatCoins(GameService.GameConfig.extendBossTimerCost, Currency.PREMIUM_CURRENCY));
    }
}
