/*
 * Abstract serializable base for a purchasable item with a sprite, amount, price and localized
 * description. Subclasses supply Apply.
 */
using System;
using UnityEngine;
using Velravex;

[Serializable]
public abstract class ItemModel
{
    public Sprite itemSprite;
    public int amount;
    [LocalizationTerm] public string itemDescriptionTerm;
    public Currency itemBuyCurrency;
    public int itemCost;

    public abstract void Apply();

    public string ItemDescription => VelravexLocalization.GetTranslation(itemDescriptionTerm);

    public virtual string GetItemDescription()
    {
        // The amount fills placeholder {0}, e.g. a translation of "{0} gems" with amount 50 gives
        // "50 gems".
        return String.Format(ItemDescription, amount);
    }
}
