/*
 * Popup that runs one wheel spin at a time. Start fills the SpinningWheel with the manager's
 * rewards and subscribes to the wheel's end and to the shuffle animation's completion. A spin
 * starts through Roll, either from a successful ad or from a premium purchase. Roll counts the
 * click, sets spinning and shows the shuffle overlay. While spinning is set, close and buy clicks
 * show a wait message, and only the non-clickable ad button is visible. When the wheel stops, the
 * chosen reward is applied and shown on the reward screen.
 */
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using Velravex;

public class WheelOfFortunePopup : Popup {
    [FormerlySerializedAs("graphic")]
    public SkeletonGraphic shuffleGraphic;
    public UIButton watchAdButton;
    public UIButton timerButton;
    public UIButton premiumBuyButton;
    public UIButton fakeNonClickableAdButton;
    
    public SpinningWheel spinningWheel;
    public TextMeshProUGUI timerText;
    public TextMeshProUGUI spinPremiumCost;
    public RewardScreen rewardScreen;

    [LocalizationTerm]
    public string youNeedTerm;

    [LocalizationTerm]
    public string pleaseWaitUntilSpinDone;

    [LocalizationTerm]
    public string pleaseWaitUntilTimerDone;

    private bool spinning;

    public static void CreateWheelOfFortunePopup() {
        var asset = GameService.AssetFactory.GetAsset("logic", "Wheel Of Fortune Popup");
        GameService.PopupsManager.InstantiatePopup<WheelOfFortunePopup>(asset);
    }

    private void Start() {
        base.Start();

        // AddItems copies the rewards into the wheel's own list.
        spinningWheel.AddItems(GameService.WheelOfFortuneManager.rewards);
        spinningWheel.onRotationEnded += OnWheelRotationEnded;
        shuffleGraphic.AnimationState.Complete += OnShuffleAnimationEnded;
        // The shuffle overlay stays hidden until Roll shows it.
        shuffleGraphic.gameObject.SetActive(false);
        UpdateAdsContainer();
        // The premium cost comes from config and is written once.
        spinPremiumCost.text = GetPremiumCurrencyCost().ToString();
    }

    private void Update() {
        // Polled every frame, so affordability follows currency changes and the spinning state.
        premiumBuyButton.IsClickable = GameService.PremiumCurrencyVault.Have(GetPremiumCurrencyCost()) && !spinning;
        // The timer reads 0 when no cooldown is running.
        timerText.SetText(NumberFormatter.FormatTime(GameService.WheelOfFortuneManager.GetRemainingTime()));
        UpdateAdsContainer();
    }

    private void OnDestroy() {
        shuffleGraphic.AnimationState.Complete -= OnShuffleAnimationEnded;
        spinningWheel.onRotationEnded -= OnWheelRotationEnded;
    }

    public override void OnCloseClick() {
        if (!spinning) {
            base.OnCloseClick();
        } else {
            OnClickedWhileSpinning();
        }
    }

    private void Roll() {
        // The count grows for both ad and premium spins.
        GameService.WheelOfFortuneManager.numberOfClicks++;
        // This refresh runs before spinning is set; Update corrects the buttons on the next frame.
        UpdateAdsContainer();
        spinning = true;
        shuffleGraphic.gameObject.SetActive(true);
        shuffleGraphic.AnimationState.SetAnimation(0, "animation", false);
        spinningWheel.StartWheel();
    }

    public void OnTimerClick() {
        InfoText.Show(VelravexLocalization.GetTranslation(pleaseWaitUntilTimerDone), InfoTextType.NEGATIVE);
    }

    public void OnBuyWithPremiumClick() {
        if (GameService.PremiumCurrencyVault.Have(GetPremiumCurrencyCost())) {
            // Both Roll and the deduction depend on the Have check.
            Roll();
            GameService.PremiumCurrencyVault.Add(-GetPremiumCurrencyCost());
        }
    }

    public void OnClickedWhileSpinning() {
        var cantUseString = VelravexLocalization.GetTranslation(pleaseWaitUntilSpinDone);
        InfoText.Show(cantUseString, InfoTextType.NEGATIVE);
    }

    public void OnCannotBuyWithPremiumClick() {
        if (spinning) {
            OnClickedWhileSpinning();
            return;
        }
        var cantUseString = VelravexLocalization.GetTranslation(youNeedTerm);
        // A TextMeshPro sprite tag plus the cost fills the {0} slot of the translated term.
        var premiumString = string.Format("<sprite name=\"premium\">{0}", GetPremiumCurrencyCost());
        InfoText.Show(string.Format(cantUseString, premiumString), InfoTextType.NEGATIVE);
    }

    public void OnWatchAdClick() {
        fakeNonClickableAdButton.PunchScale();
        // Roll runs only on the ad's success callback; the failure callback does nothing.
        GameService.AdsManager.ShowAd(Roll, () => { }, AdPurpose.ROLL_FORTUNE_WHEEL);
    }

    private static int GetPremiumCurrencyCost() {
        return GameService.GameConfig.premiumCurrencySpinCost;
    }

    private void UpdateAdsContainer() {
        var maxNumberOfAdSpins = GameService.GameConfig.maxNumberOfAdSpins;
        // When not spinning, exactly one of timer and ad is shown. For example, with a limit of 3
        // and 3 clicks, the timer shows.
        timerButton.gameObject.SetActive(!spinning && !(GameService.WheelOfFortuneManager.numberOfClicks < maxNumberOfAdSpins));
        watchAdButton.gameObject.SetActive(!spinning && GameService.WheelOfFortuneManager.numberOfClicks < maxNumberOfAdSpins);
        fakeNonClickableAdButton.gameObject.SetActive(spinning);
    }

    private void OnWheelRotationEnded(RandomRewardItemModel currentItem) {
        // spinning is cleared before the reward is applied so the buttons return on the next
        // Update.
        spinning = false;
        currentItem.Apply();
        rewardScreen.Init(currentItem.itemSprite, currentItem.GetItemDescription());
        rewardScreen.Show();
    }

    private void OnShuffleAnimationEnded(Spine.TrackEntry trackEntry) {
        // Hides the overlay once its single non-looping run completes.
        shuffleGraphic.gameObject.SetActive(false);
    }
}
