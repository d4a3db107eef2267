/*
 * Serializable counters and tutorial flags that are restored from a save snapshot. Done events are
 * stored as integer casts of EventName and queried through IsEventDone.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class GameStats {
    public List<int> trackableEventsDone = new List<int>();
    public bool      isFirstTimerShown   = false;

    //Stats
    public int numberOfPremiumItemsBought = 0;
    public int numberOfAdsWatched         = 0;

    //Tutorial state
    public bool wasFirstChestOpen = false;

    public bool isMergeUnitsTutorialDone = false;
    
    public bool firstAoeSpellUse = false;
    
    public bool firstBossFightStarted = false;

    public bool isQuickBuyTutorialDone = false;
    public bool isChestTimerTutorialDone = false;

    /// <summary>
    /// Copies every field from the snapshot, and a null snapshot changes nothing. The list is
    /// cleared and refilled rather than replaced, so references to it stay valid. A snapshot with a
    /// null list leaves it empty.
    /// </summary>
    public void ApplySnapshot(GameStats snapshot) {
        if (snapshot != null) {
            isFirstTimerShown                        = snapshot.isFirstTimerShown;
            trackableEventsDone.Clear();
            trackableEventsDone.AddRange(snapshot.trackableEventsDone ?? new List<int>());
            numberOfPremiumItemsBought = snapshot.numberOfPremiumItemsBought;
            numberOfAdsWatched         = snapshot.numberOfAdsWatched;
            wasFirstChestOpen          = snapshot.wasFirstChestOpen;
            isMergeUnitsTutorialDone   = snapshot.isMergeUnitsTutorialDone;
            firstAoeSpellUse           = snapshot.firstAoeSpellUse;
            firstBossFightStarted      = snapshot.firstBossFightStarted;
            isQuickBuyTutorialDone     = snapshot.isQuickBuyTutorialDone;
            isChestTimerTutorialDone   = snapshot.isChestTimerTutorialDone;
        }
    }

	public bool IsEventDone(EventName eventName) {
        return trackableEventsDone.Contains((int) eventName);
    }

	/// <summary>
	/// Removes any earlier entry before adding, so each event is stored once and moves to the end:
	/// with [3, 5], marking 3 gives [5, 3].
	/// </summary>
	public void SetEventDone(EventName eventName) {
        trackableEventsDone.RemoveAll(e => e == (int) eventName);
        trackableEventsDone.Add((int) eventName);
    }
}
