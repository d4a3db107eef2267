/*
 * Holds localization term keys set in the inspector and, after Init, the translated texts for
 * timers, currency and ad messages, and shop hints. Init looks up every term once through
 * VelravexLocalization and stores the results in read-only properties. The properties stay null
 * until Init runs and keep their old texts until it runs again.
 */
using System;
using UnityEngine;
using Velravex;

[Serializable]
public class ConfigTranslations
{
    /// <summary>
    /// Term keys in three groups: timer texts, then currency and ad messages, then merge and shop
    /// hints; Space adds inspector gaps between the groups.
    /// </summary>
    [LocalizationTerm]
    public string daysHoursTerm;
    [LocalizationTerm]
    public string hoursMinutesSecondsTerm;
    [LocalizationTerm]
    public string hoursMinutesTerm;
    [LocalizationTerm]
    public string minutesSecondsTerm;
    [LocalizationTerm]
    public string secondsTerm;
    [Space, LocalizationTerm]
    public string notEnoughGemsTerm;
    [LocalizationTerm]
    public string notEnoughCoinsOrGemsTerm;
    [LocalizationTerm]
    public string adShowErrorTerm;
    [LocalizationTerm]
    public string pleaseCheckConnectionTerm;
    [LocalizationTerm]
    public string loadingAdsTerm;
    [LocalizationTerm]
    public string timerFullTerm;
    [Space, LocalizationTerm]
    public string youNeedToMergeUnitsTerm;
    [LocalizationTerm]
    public string youNeedCashTerm;
    [LocalizationTerm]
    public string noSpaceInInventoryTerm;
    [LocalizationTerm]
    public string buyPreviousTierTerm;

    /// <summary>
    /// Resolved texts; the private setters mean only Init assigns them.
    /// </summary>
    public string DaysHoursText { get; private set; }
    public string HoursMinutesSecondsText { get; private set; }
    public string HoursMinutesText { get; private set; }
    public string MinutesSecondsText { get; private set; }
    public string SecondsText { get; private set; }
    public string NotEnoughGemsText { get; private set; }
    public string NotEnoughCoinsOrGemsText { get; private set; }
    public string AdShowErrorText { get; private set; }
    public string PleaseCheckConnectionText { get; private set; }
    public string LoadingAdsText { get; private set; }
    public string TimerIsFullText { get; private set; }
    public string YouNeedToMergeUnitsText { get; private set; }
    public string YouNeedCashText { get; private set; }
    public string NoSpaceInInventoryText { get; private set; }
    public string BuyPreviousTierText { get; private set; }

    /// <summary>
    /// Call this before reading any Text property, and again whenever the active language changes,
    /// because results are stored rather than looked up on each read.
    /// </summary>
    public void Init()
    {
        DaysHoursText = VelravexLocalization.GetTranslation(daysHoursTerm);
        HoursMinutesSecondsText = VelravexLocalization.GetTranslation(hoursMinutesSecondsTerm);
        HoursMinutesText = VelravexLocalization.GetTranslation(hoursMinutesTerm);
        MinutesSecondsText = VelravexLocalization.GetTranslation(minutesSecondsTerm);
        SecondsText = VelravexLocalization.GetTranslation(secondsTerm);
        TimerIsFullText = VelravexLocalization.GetTranslation(timerFullTerm);
        NotEnoughGemsText = VelravexLocalization.GetTranslation(notEnoughGemsTerm);
        NotEnoughCoinsOrGemsText = VelravexLocalization.GetTranslation(notEnoughCoinsOrGemsTerm);
        AdShowErrorText = VelravexLocalization.GetTranslation(adShowErrorTerm);
        PleaseCheckConnectionText = VelravexLocalization.GetTranslation(pleaseCheckConnectionTerm);
        LoadingAdsText = VelravexLocalization.GetTranslation(loadingAdsTerm);
        YouNeedToMergeUnitsText = VelravexLocalization.GetTranslation(youNeedToMergeUnitsTerm);
        YouNeedCashText = VelravexLocalization.GetTranslation(youNeedCashTerm);
        NoSpaceInInventoryText = VelravexLocalization.GetTranslation(noSpaceInInventoryTerm);
        BuyPreviousTierText= VelravexLocalization.GetTranslation(buyPreviousTierTerm);
    }
}
