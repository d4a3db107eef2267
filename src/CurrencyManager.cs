/*
 * Maps currencies to display sprites and sends affordability checks and additions to the vault
 * that holds each currency.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Velravex;

public class CurrencyManager : MonoBehaviour
{
    [Serializable]
    public struct CurrencySprite
    {
        public Currency currency;
        public string currencyName;
        public Sprite cardSprite;
    }

    public List<CurrencySprite> currencySprites;

    /// <summary>
    /// Find on a list of structs returns a default entry when nothing matches, so an unlisted
    /// currency yields null instead of throwing; the first matching entry wins.
    /// </summary>
    public string GetCurrencySpriteName(Currency currency)
    {
        return this.currencySprites.Find((CurrencySprite c) => c.currency == currency).currencyName;
    }

    public Sprite GetCurrencyCardSprite(Currency currency)
    {
        return this.currencySprites.Find((CurrencySprite c) => c.currency == currency).cardSprite;
    }

    /// <summary>
    /// REAL_CASH is always affordable, AD depends on a video being available, and any other
    /// currency, such as XP, reports false.
    /// </summary>
    public bool CanAfford(Currency currency, double value)
    {
        switch (currency)
        {
            case Currency.PREMIUM_CURRENCY:
                return GameService.PremiumCurrencyVault.Have(value);
            case Currency.COINS:
                return GameService.Vault.Have(value);
            case Currency.REAL_CASH:
                return true;
            case Currency.AD:
                return GameService.AdsManager.HasVideo();
            default:
                return false;
        }
    }

    /// <summary>
    /// Premium and XP amounts are truncated to int, e.g. 2.9 adds 2; currencies without a case are
    /// ignored.
    /// </summary>
    public void Add(Currency currency, double value)
    {
        switch (currency)
        {
            case Currency.PREMIUM_CURRENCY:
                GameService.PremiumCurrencyVault.Add((int)value);
                break;
            case Currency.COINS:
                GameService.Vault.Add(value);
                break;
            case Currency.XP:
                GameService.ExperienceVault.Add((int)value);
                break;
        }
    }
}
