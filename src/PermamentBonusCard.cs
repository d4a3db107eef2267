/*
 * Shows one permanent bonus tier at position index in the manager's list. Init stores the tier and
 * the index, SetupCard fills the fixed texts and icon, and RefreshView derives the bought and
 * locked states from the manager's current tier. Tiers up to the current one count as bought, the
 * next tier can be bought, and later tiers stay locked. A purchase is handed to the manager and
 * plays the buy animation.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Velravex;

public class PermamentBonusCard : MonoBehaviour
{
    public PermanentBonus tier;
    public TextMeshProUGUI tierLevelText;
    public TextMeshProUGUI multiplierText;
    public TextMeshProUGUI costText;

    public UIButton coinsButton, gemsButton;
    public GameObject boughtView;
    public Image lockedView, lockedButton, bonusIcon;

    public GameObject buyAnimation;

    /// <summary>
    /// Position in the manager's bonus list; both the cost lookup and the locked and bought checks
    /// compare against it.
    /// </summary>
    int index;

    public void Init(PermanentBonus tier, int index)
    {
        this.tier = tier;
        this.index = index;

        SetupCard();
        RefreshView();
    }

    void SetupCard()
    {
        var manager = GameService.PermanentBonusesManager;

        tierLevelText.SetText(manager.GetTitle(tier.data));
        bonusIcon.sprite = tier.data.icon;
        coinsButton.gameObject.SetActive(tier.data.buyCurrency == Currency.COINS);
        gemsButton.gameObject.SetActive(tier.data.buyCurrency == Currency.PREMIUM_CURRENCY);
        multiplierText.SetText(tier.GetDescription());
        // The cost comes from the manager by list position, not from the tier object.
        costText.SetText(NumberFormatter.FormatCoins(manager.GetPermanentTierBonusCost(index), Currency.COINS));
    }

    private void Update()
    {
        // Only the coins button's clickable state is refreshed each frame, from whether the tier
        // can be afforded.
        coinsButton.IsClickable = tier.CanAfford();
    }
    public void RefreshView()
    {
        RefreshButtonState();
        RefreshTieredText();
    }

    void RefreshButtonState()
    {
        if (!IsLocked())
        {
            // Fades the lock overlay to clear over 0.5 seconds, then disables it, so unlocking is
            // animated rather than instant.
            lockedButton.DOColor(Color.clear, 0.5f).SetEase(Ease.InSine).OnComplete(() =>
            {
                lockedButton.gameObject.SetActive(false);
            });
        }

        // Buy buttons show only for a tier that is unlocked and not bought, and only the one that
        // matches the tier's currency.
        coinsButton.gameObject.SetActive(!IsBought() && !IsLocked() && tier.data.buyCurrency == Currency.COINS);
        gemsButton.gameObject.SetActive(!IsBought() &&  !IsLocked() && tier.data.buyCurrency == Currency.PREMIUM_CURRENCY);
    }

    void RefreshTieredText()
    {
        if (!IsLocked())
        {
            lockedView.DOColor(Color.clear, 0.5f).SetEase(Ease.InSine).OnComplete(() => 
            {
                lockedView.gameObject.SetActive(false);
            }
            );
        }

        boughtView.SetActive(IsBought());
    }

    public bool IsLocked()
    {
        // Example: with current tier 2, indices 0 to 2 are bought, index 3 is open to buy, and
        // index 4 onward is locked.
        return index > (GameService.PermanentBonusesManager.GetCurrentBonusTier() +1);
    }

    bool IsBought()
    {
        return index <= GameService.PermanentBonusesManager.GetCurrentBonusTier();
    }

    public void OnBuyTier()
    {
        GameService.PermanentBonusesManager.BuyPermanentBonus(tier);
        // The manager's purchase is expected to raise OnPermaBonusApplied, which the shop uses to
        // refresh every card.
        buyAnimation.SetActive(true);
    }

    public void OnLockedClicked()
    {
        InfoText.Show(GameService.GameConfig.translations.BuyPreviousTierText, InfoTextType.NEGATIVE);
    }
}
