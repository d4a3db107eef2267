/*
 * Builds one card per item in the shop manager's list and keeps the purchase buttons in step with
 * the manager's cooldowns. The manager's CurrentIndex is the only progress state: cards before it
 * are shown as bought, the card at it is available, and an index past the last card means only the
 * daily item remains. Each frame the ad button or the countdown button is shown, depending on the
 * relevant cooldown. A successful ad purchase calls RefreshState back to re-mark every card.
 */
using Velravex;
using System.Collections.Generic;
using System;
using System.Security.Permissions;
using System.Numerics;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


public class IapShopUI : MonoBehaviour
{
    private const int CARDS_SPACING = 28;
    private ShopManager manager;
    public Transform container;
    public ShopAdView shopViewPrefab;
    private List<ShopAdView> cards = new List<ShopAdView>();
    public UIButton button;
    public UIButton adbutton;
    public TMPro.TextMeshProUGUI unavailableButtonText;
    [LocalizationTerm(null)]
    public string itemWillBeAvailableInTerm;
    void Awake()
    {
        manager = GameService.ShopManager;

        for (int i = 0; i < manager.shopItems.Count; i++)
        {
            ShopAdItemModel itemData = manager.shopItems[i];
            ShopAdView item = Instantiate(shopViewPrefab,container,false);
            // Example: with CurrentIndex 2, cards 0 and 1 are marked bought, card 2 is available,
            // and later cards are neither.
            item.Init(itemData, manager.CurrentIndex == i, manager.CurrentIndex > i);
            cards.Add(item);
        }
    }

    public void OnButtonClicked()
    {
        // RefreshState is passed as the completion callback, so the cards are re-marked only once
        // the manager reports the ad purchase.
        manager.BuyWithAd(cards[manager.CurrentIndex].Model, RefreshState);
    }
    public void OnTimerClick()
    {
        OnUnavailableClicked();
    }

    private void Update()
    {
        // Once CurrentIndex has passed the last card, every listed item is bought, so the daily
        // item's cooldown decides instead.
        bool timerState = manager.CurrentIndex >= cards.Count ? manager.IsDailyItemOnCooldown() : manager.IsNextItemOnCooldown();

        button.gameObject.SetActive(timerState);
        adbutton.gameObject.SetActive(!timerState);

        if (timerState)
        {
            // Uses the same branch as the cooldown check above, so the text counts down the
            // cooldown that is hiding the ad button.
            int timeLeft = manager.CurrentIndex >= cards.Count ? manager.GetDailyCooldownTimeLeft() : manager.GetNextItemCooldownTimeLeft();
            unavailableButtonText.SetText(NumberFormatter.FormatTime(timeLeft, false));
        }
    }

    private void RefreshState()
    {
        for (int i = 0; i < cards.Count; i++)
        {
            cards[i].SetAvailable(manager.CurrentIndex == i);
            cards[i].boughtImage.SetActive(manager.CurrentIndex > i);
        }
    }
    private void OnUnavailableClicked()
    {
        int remainingTime = 0;
        if (manager.CurrentIndex >= cards.Count)
            remainingTime = manager.GetDailyCooldownTimeLeft();
        else
            remainingTime = manager.GetNextItemCooldownTimeLeft();
        // The localized term is used as a format pattern, with the formatted remaining time as its
        // first argument.
        InfoText.Show(string.Format(VelravexLocalization.GetTranslation(itemWillBeAvailableInTerm),NumberFormatter.FormatTime(remainingTime, false)),InfoTextType.NEGATIVE);
    }

  
}
