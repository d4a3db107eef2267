/*
 * Shop item whose Apply adds its amount to the premium currency vault. Affordability is checked
 * against the item's buy currency and cost, and the cost text is the plain number.
 */
using System;
using UnityEngine;

/// <summary>
/// Base shop item model.
/// </summary>
[Serializable]
public class ShopItemModel:ItemModel
{
    public Sprite cardSprite;
    public bool isDailyItem;
    
    public override void Apply()
    {
        GameService.PremiumCurrencyVault.Add(amount);
    }


    public virtual bool CanAffordItem()
    {
        return GameService.CurrencyManager.CanAfford(itemBuyCurrency, itemCost);
    }

    public int GetItemCost()
    {
        return itemCost;
    }

    public bool IsBoughtWithRealCash()
    {
        // REAL_CASH marks items paid with real money rather than in-game currency.
        return itemBuyCurrency == Currency.REAL_CASH;
    }

    public virtual string GetCostText()
    {
        return GetItemCost().ToString();
    }
}
