/*
 * Shop panel for the timed damage bonus. Awake gives each reward view its tier index, subscribes
 * to controller events and caches the minutes translation, and Start then fills the fixed texts
 * and refreshes the reward views. Each frame it redraws the remaining time and fill bar, then
 * enables the ad and gem buttons from that fill. Bought events refresh the reward buttons, and
 * cooldown changes refresh visibility first and then the buttons. The subscriptions are removed in
 * OnDestroy.
 */
using System.Linq;
using System;
using UnityEngine;
using Velravex;
using System.Collections.Generic;
using TMPro;
using UnityEngine.UI;

public class TimedBonusesShopUI : MonoBehaviour
{
    /// <summary>
    /// Wraps the multiplier in rich-text size and color tags before it goes into the title.
    /// </summary>
    const string BONUS_HIGHLIGHT = "<size=72><color=white>{0}</color></size>";
    /// <summary>
    /// A fill fraction at or above 0.95 counts as full, and adding time is then disabled.
    /// </summary>
    const float PERCENT_THRESHOLD_TO_ADD_TIME = 0.95f;

    public TextMeshProUGUI timeRemainingText;
    public TextMeshProUGUI adTimeAddedText;
    public TextMeshProUGUI gemsTimeAddedText;
    public TextMeshProUGUI gemsCostText;
    public TextMeshProUGUI maxTimeText;
    public TextMeshProUGUI minTimeText;
    public TextMeshProUGUI titleText;
    public Image timeFill;
    public RectTransform timeFillPointer;
    public GameObject rewardsContainer;
    public UIButton timedAdButton, timedGemsButton;

    public List<TimedBonusRewardView> rewardsViews;

    [LocalizationTerm(null)]
    public string minutesTerm;
    [LocalizationTerm(null)]
    public string damageMultipliedTerm;

    /// <summary>
    /// Cached in Awake because SetupTexts in Start formats every minutes label with it.
    /// </summary>
    string minutesTranslatedTerm;
    private void Awake()
    {
        // The loop bound is the configured reward count, so rewardsViews needs at least that many
        // entries.
        for (int i = GameService.GameConfig.timedBonusRewards.Count, tierIndex = 0; tierIndex < i; tierIndex++)
        {
            rewardsViews[tierIndex].Init(tierIndex);
        }

        GameService.DpsBonusController.OnTimedBounsBought += OnTimedBonusBought;
        GameService.DpsBonusController.OnRewardCooldownChanged += OnRewardCooldownChanged;

        minutesTranslatedTerm = VelravexLocalization.GetTranslation(minutesTerm);
    }

    void Start()
    {
        SetupTexts();
        RefreshRewardsButtons();
        RefreshRewardsVisibility();
    }

    private void OnDestroy()
    {
        GameService.DpsBonusController.OnTimedBounsBought -= OnTimedBonusBought;
        GameService.DpsBonusController.OnRewardCooldownChanged -= OnRewardCooldownChanged;
    }

    void OnTimedBonusBought()
    {
        RefreshRewardsButtons();
    }

    void OnRewardCooldownChanged()
    {
        RefreshRewardsVisibility();
        RefreshRewardsButtons();
    }

    void RefreshRewardsButtons()
    {
        rewardsViews.ForEach(r => r.RefreshButtonState());
    }

    void RefreshRewardsVisibility()
    {
        rewardsViews.ForEach(r => r.gameObject.SetActive(!GameService.DpsBonusController.IsTimedRewardCollected(r.tier)));
        // The container is shown while at least one reward view is still active.
        rewardsContainer.SetActive(!rewardsViews.TrueForAll(r => !r.isActiveAndEnabled));
    }

    void Update()
    {
        UpdateTimedBonusFill();
        UpdateButtons();
    }

    void SetupTexts()
    {
        GameConfig gameConfig = GameService.GameConfig;

        gemsCostText.text = gameConfig.gemsTimedBonusCost.ToString();
        // The translated minutes term is a format pattern; the configured minutes are its first
        // argument, prefixed with "+".
        gemsTimeAddedText.text = "+" + string.Format(minutesTranslatedTerm, gameConfig.timedDpsBonusGemsMinutes);
        adTimeAddedText.text = "+" + string.Format(minutesTranslatedTerm, gameConfig.timedDpsBonusAdMinutes);
        maxTimeText.text = string.Format(minutesTranslatedTerm, gameConfig.maxTimedDpsBonusMinutes);
        minTimeText.text = string.Format(minutesTranslatedTerm, 0);

        var multiplierFormat = string.Format(BONUS_HIGHLIGHT, "x" + gameConfig.timedDpsBonus);
        var damageMultiplied = VelravexLocalization.GetTranslation(damageMultipliedTerm);
        // Example: a bonus of 2 becomes "x2" inside the highlight tags, which then fills the
        // damage term's first placeholder.
        titleText.text = string.Format(damageMultiplied, multiplierFormat);
    }

    void UpdateTimedBonusFill()
    {
        float timeRemaining = (float)GameService.DpsBonusController.GetTimedBonusSecondsRemaining();
        timeRemainingText.SetText(NumberFormatter.FormatTimeSemicolonStyle(timeRemaining, false));

        // Example: 900 seconds left with a 30-minute maximum gives 900 / 60 / 30 = 0.5; the
        // pointer pivot follows the same fraction.
        timeFill.fillAmount = timeRemaining / 60 / GameService.GameConfig.maxTimedDpsBonusMinutes;
        timeFillPointer.pivot = new Vector2(timeFill.fillAmount, 0.5f);
    }

    void UpdateButtons()
    {
        // Reads the fill written by UpdateTimedBonusFill earlier in the same Update, so the
        // buttons use this frame's value.
        var minutesFilled = timeFill.fillAmount;

        // The ad button depends only on the fill, while the gem button also needs enough gems.
        timedAdButton.interactable = minutesFilled < PERCENT_THRESHOLD_TO_ADD_TIME;
        timedGemsButton.IsClickable = minutesFilled < PERCENT_THRESHOLD_TO_ADD_TIME && GameService.DpsBonusController.CanAffordAddingTimeGems();
    }

    public void OnAdButtonClick()
    {
        GameService.DpsBonusController.BuyAdTimedBonus();
    }

    public void OnGemsButtonClick()
    {
        // When the gem button is not clickable, the message tells the player whether gems are
        // short or the timer is full.
        if (timedGemsButton.IsClickable)
            GameService.DpsBonusController.BuyTimedBonusGems();
        else
        {
            if (!GameService.DpsBonusController.CanAffordAddingTimeGems())
                InfoText.Show(GameService.GameConfig.translations.NotEnoughGemsText, InfoTextType.NEGATIVE);
            else
                InfoText.Show(GameService.GameConfig.translations.TimerIsFullText, InfoTextType.POSITIVE);
        }
    }

    public void OnGemsDisabledClick()
    {
    }

}
