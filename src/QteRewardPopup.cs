/*
 * Shows the current quick-time event's reward and routes the player's choice back to the manager
 * passed to Init, which must be called before any button handler.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class QteRewardPopup : Popup
{
    private QuickTimeEventManager qteManager;

    public Image rewardIcon;
    public TextMeshProUGUI rewardText;
    public TextMeshProUGUI rewardCost;

    public GameObject premiumCurrencyButton;
    public GameObject adButton;
    public GameObject freeButton;

    public void Init(QuickTimeEventManager qteManager)
    {
        this.qteManager = qteManager;
        rewardIcon.sprite = qteManager.rewardItem.itemSprite;
        rewardText.text = this.qteManager.rewardItem.GetItemDescription();
        rewardCost.text = qteManager.rewardItem.itemCost.ToString();

        var itemBuyCurrency = qteManager.rewardItem.itemBuyCurrency;
        // A gems-priced reward shows both the gems button and the ad button; any other priced
        // reward shows only the ad button, and a free reward shows only the free button.
        premiumCurrencyButton.SetActive(itemBuyCurrency == Currency.PREMIUM_CURRENCY);
        adButton.SetActive(itemBuyCurrency != Currency.NONE);
        freeButton.SetActive(itemBuyCurrency == Currency.NONE);
        
    }

    public void OnAdClicked()
    {
        qteManager.OnAdRewardClicked();
        OnCloseClick();
    }

    public void OnBuyClicked()
    {
        // The balance is only checked here; the manager deducts the gems.
        if (GameService.PremiumCurrencyVault.Have(qteManager.rewardItem.itemCost))
        {
            qteManager.OnGemRewardClicked();
            OnCloseClick();
        }
        else
        {
            InfoText.Show(GameService.GameConfig.translations.NotEnoughGemsText, InfoTextType.NEGATIVE);
        }
    }

    public void OnFreeClicked()
    {
        qteManager.OnFreeRewardClicked();
        OnCloseClick();
    }

    public override void OnCloseClick()
    {
        // Every close, including the one after each choice, tells the manager to hide the event
        // before the popup goes away.
        qteManager.OnClosedPopup();
        base.OnCloseClick();
    }
}
