/*
 * Shop item obtained by watching an ad; minutesToNextItem sets how long the next ad item stays
 * locked after a successful ad.
 */
using System;
using UnityEngine;

[Serializable]
public class ShopAdItemModel : ShopItemModel
{
    public float minutesToNextItem;
}
