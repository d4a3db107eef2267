/*
 * Counts premium-chest ads and quick-time events and turns each count into a cooldown. Once a
 * counter reaches its configured limit, the next check stamps a reset time some hours ahead, and
 * the first check at or after that time clears both the stamp and the counter. Checks happen only
 * inside IsAdsCooldownActive and IsQteCooldownActive, so callers raise the public counters and
 * then query. GetSnapshot and ApplySnapshot carry counters and stamps through save data as
 * strings.
 */
using UnityEngine;
using System;

public class LimitsTimer : MonoBehaviour
{
    public int premiumChestAdsCounter = 0;
    DateTime? adsResetTimestamp = null;

    public int quickTimeEventsCounter = 0;
    private DateTime? quickTimeEventResetTimeStamp = null;

	public bool IsAdsCooldownActive()
	{
		UpdateAdsTimer();
		// A non-null stamp means the cooldown is running; because the stamp is set here, a counter
		// at the limit reports active on the same call that starts it.
		return adsResetTimestamp != null;
    }

    private void UpdateAdsTimer()
    {
		if (adsResetTimestamp != null)
		{
			// With a 4-hour cooldown started at 10:00, a check at 13:59 keeps it and a check at
			// 14:00 clears it and zeroes the counter.
			bool shouldResetAds = DateTime.Now >= adsResetTimestamp;
			if (shouldResetAds)
			{
                adsResetTimestamp = null;
				premiumChestAdsCounter = 0;
			}
		}
		else
		{
			// The test is >=, so a counter already past the limit also starts the cooldown.
			if(premiumChestAdsCounter >= GameService.GameConfig.premiumChestAdLimit)
				adsResetTimestamp = DateTime.Now.AddHours(GameService.GameConfig.AdsCooldownHours);
		}
	}
	
    public bool IsQteCooldownActive()
    {
        UpdateQteTimer();
        return quickTimeEventResetTimeStamp != null;
    }

    private void UpdateQteTimer()
    {
        if(quickTimeEventResetTimeStamp != null)
        {
            bool shouldResetQte = DateTime.Now >= quickTimeEventResetTimeStamp;
            if(shouldResetQte)
            {
                quickTimeEventResetTimeStamp = null;
                quickTimeEventsCounter = 0;
            }
        }
        else
        {
            if(quickTimeEventsCounter >= GameService.GameConfig.qteDailyLimit)
                quickTimeEventResetTimeStamp = DateTime.Now.AddHours(GameService.GameConfig.qteCooldownHours);
        }
    }

    public void ApplySnapshot(LimitTimerSnapshot snapshot)
    {
        adsResetTimestamp = NumberFormatter.DateFromString(snapshot.adsResetTimestamp);
        premiumChestAdsCounter = snapshot.premiumChestAdsCounter;

        // The snapshot's quickTimeEventClickCounter maps to quickTimeEventsCounter.
        quickTimeEventsCounter = snapshot.quickTimeEventClickCounter;
        quickTimeEventResetTimeStamp = NumberFormatter.DateFromString(snapshot.quickTimeEventResetTimeStamp);
    }
	
	public LimitTimerSnapshot GetSnapshot()
	{
		return new LimitTimerSnapshot
		(
			premiumChestAdsCounter: premiumChestAdsCounter,
			adsResetTimestamp: GetDailyResetTimestampString(),
            quickTimeEventClickCounter: quickTimeEventsCounter,
            quickTimeEventResetTimeStamp: NumberFormatter.DateToString(quickTimeEventResetTimeStamp)
		);
	}

	private string GetDailyResetTimestampString()
	{
		return NumberFormatter.DateToString(adsResetTimestamp);
	}
}
