/*
 * Runs the shop's purchase flows and two cooldowns, each stored as a nullable local-time timestamp
 * where null means not on cooldown. One is a daily reset and the other locks the next ad item.
 * UpdateTimer clears expired timestamps whenever a cooldown is queried or a snapshot is applied. A
 * daily expiry also resets currentIndex to 0. Ad purchases keep the pending item and callback
 * until the ad's success handler applies the item.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Serialization;
using UnityEngine;
using Velravex;
using Button = UnityEngine.UI.Button;

public class ShopManager : VelravexBehaviour
{
    public DateTime? dailyResetTimeStamp;
    public DateTime? nextItemCooldownTimeStamp;

    public List<ShopAdItemModel> shopItems;
    /// <summary>
    /// Counts successful ad purchases since the last daily reset; it is saved as shopIndex.
    /// </summary>
    private int currentIndex;
    
    // item which is going to be added if ad will successfully play
    private ShopAdItemModel adBoughtItem;
    private Action onAdSuccess;

    public int CurrentIndex => currentIndex;


    public ShopSnapshot TakeSnapshot()
    {
        return new ShopSnapshot(
            NumberFormatter.DateToString(dailyResetTimeStamp),
            NumberFormatter.DateToString(nextItemCooldownTimeStamp),
            currentIndex);
    }

    public void ApplySnapshot(ShopSnapshot snapshot)
    {
        if (snapshot!=null)
        {
        
            dailyResetTimeStamp = NumberFormatter.DateFromString(snapshot.dailyResetTimestamp);
            nextItemCooldownTimeStamp = NumberFormatter.DateFromString(snapshot.nextItemCooldownTimeStamp);
            currentIndex = snapshot.shopIndex;
        }

        // Runs even when the snapshot is null, so saved timestamps that have already passed are
        // cleared on load.
        UpdateTimer();
    }

    public void BuyItem(ShopItemModel item)
    {
        if (item.CanAffordItem())
        {
            // Cost is deducted by adding its negative to the item's currency.
            GameService.CurrencyManager.Add(item.itemBuyCurrency, -item.GetItemCost());
			item.Apply();
            GameService.PopupsManager.ShowRewardPopup(item.itemSprite, item.GetItemDescription());
        }
        else
        {
            InfoText.Show(GameService.GameConfig.translations.NotEnoughGemsText, InfoTextType.NEGATIVE);
        }
    }

    public void OnDailyClicked(ShopItemModel item)
    {
       
        // A daily item can be claimed only once per daily window, and claiming starts that window.
        if (item.isDailyItem && !IsDailyItemOnCooldown())
        {
            StartDailyCooldown();
            item.Apply();
            GameService.PopupsManager.ShowRewardPopup(item.itemSprite, item.GetItemDescription());

        }
    }

    public void BuyWithAd(ShopAdItemModel item, Action onSuccess)
    {
        if (IsNextItemOnCooldown())
        {
            return;
        }
        
        GameService.AdsManager.ShowAd(OnSuccess, OnFailure, AdPurpose.SHOP);
        adBoughtItem = item;
        onAdSuccess = onSuccess;
    }

    void OnSuccess()
    {
        StartNextItemCooldown(adBoughtItem);
        // The first ad purchase also opens the daily window if none is running, e.g. with
        // dailyItemCooldownHours 24, an ad at 10:00 resets the index at 10:00 next day.
        if (!IsDailyItemOnCooldown())
        {
            StartDailyCooldown();
            
        }

        adBoughtItem.Apply();
        currentIndex++;

        GameService.PopupsManager.ShowRewardPopup(adBoughtItem.itemSprite, adBoughtItem.GetItemDescription());
        adBoughtItem = null;
        onAdSuccess?.Invoke();
    }

    void OnFailure()
    {
        InfoText.Show(GameService.GameConfig.translations.AdShowErrorText, InfoTextType.NEGATIVE);
    }

    public int GetDailyCooldownTimeLeft()
    {
        // Seconds left, truncated: 90.7 s gives 90. UpdateTimer is not called here, so an expired
        // timestamp that has not been cleared gives a negative value.
        return (int) (dailyResetTimeStamp - DateTime.Now)?.TotalSeconds;
    }
    
    public int GetNextItemCooldownTimeLeft()
    {
        return (int) (nextItemCooldownTimeStamp - DateTime.Now)?.TotalSeconds;
    }

    public bool IsDailyItemOnCooldown()
    {
        UpdateTimer();
        return dailyResetTimeStamp != null;
    }

    public bool IsNextItemOnCooldown()
    {
        UpdateTimer();
        return nextItemCooldownTimeStamp != null;
    }
    

    void UpdateTimer()
    {
        // Uses DateTime.Now, so timestamps are in local time.
        if (dailyResetTimeStamp != null && DateTime.Now >= dailyResetTimeStamp.Value)
        {
            dailyResetTimeStamp = null;
            currentIndex = 0;
        }    

        if (nextItemCooldownTimeStamp != null && DateTime.Now >= nextItemCooldownTimeStamp.Value)
        {
            nextItemCooldownTimeStamp = null;
        }
    }

    public void StartDailyCooldown()
    {
        dailyResetTimeStamp = DateTime.Now.AddHours(GameService.GameConfig.dailyItemCooldownHours);
    }
    
    private void StartNextItemCooldown(ShopAdItemModel item)
    {
        // e.g. minutesToNextItem 30 locks ad items for 30 minutes from now.
        nextItemCooldownTimeStamp = DateTime.Now.AddMinutes(item.minutesToNextItem);
    }
}
