/*
 * Serializable save record that LimitsTimer fills in GetSnapshot and reads in ApplySnapshot: the
 * ad and quick-time-event counters and each cooldown reset time as a string.
 */
using System;

[Serializable]
public class LimitTimerSnapshot
{
	public int premiumChestAdsCounter;
	public string adsResetTimestamp;
	/// <summary>
	/// Read into LimitsTimer.quickTimeEventsCounter.
	/// </summary>
	public int quickTimeEventClickCounter;
    public string quickTimeEventResetTimeStamp;

    public LimitTimerSnapshot(int premiumChestAdsCounter, string adsResetTimestamp, int quickTimeEventClickCounter, string quickTimeEventResetTimeStamp)
	{
		this.premiumChestAdsCounter = premiumChestAdsCounter;
		this.adsResetTimestamp = adsResetTimestamp;
		this.quickTimeEventClickCounter = quickTimeEventClickCounter;
        this.quickTimeEventResetTimeStamp = quickTimeEventResetTimeStamp;
	}
}
