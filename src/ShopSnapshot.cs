/*
 * Serializable shop save state: the daily reset and next-item cooldown as strings from
 * NumberFormatter, plus the ad purchase index. ShopManager creates and applies it.
 */
using System;

[Serializable]
public class ShopSnapshot
{
    public string dailyResetTimestamp;
    public string nextItemCooldownTimeStamp;
    public int shopIndex;

    public ShopSnapshot(string dailyResetTimestamp, string nextItemCooldownTimeStamp, int shopIndex)
    {
        this.dailyResetTimestamp = dailyResetTimestamp;
        this.nextItemCooldownTimeStamp = nextItemCooldownTimeStamp;
        this.shopIndex = shopIndex;
    }
}
