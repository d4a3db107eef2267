/*
 * Tracks kingdom experience and the kingdom level derived from it. Awake builds a cumulative
 * threshold table from game config, and the total for the top level becomes the experience cap.
 * Add and ApplySnapshot both go through the Experience setter, which caps the value and recomputes
 * the level. Add then sends an XpData to listeners, either at once or later from a coroutine.
 * Awake must run before any of this, because until then the cap is 0 and the table holds only
 * level 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ExperienceVault : MonoBehaviour {
    /// <summary>
    /// The index is the level and the value is the cumulative experience needed to reach it, so
    /// entry 0 is 0.
    /// </summary>
    private readonly List<int> levelExpMap = new List<int>() { 0 };
    public OnExperienceChanged onExperienceChanged;
    private int maxExperience;
    private int experience;

    public int KingdomLevel { get; private set; }

    public int Experience
    {
        get => experience;
        private set
        {
            // Before Awake runs, maxExperience is 0, so any positive value is stored as 0.
            experience = Mathf.Min(value, maxExperience);
            int newLevel = CalculateKingdomLevel(experience);
            if (newLevel != KingdomLevel) {
                KingdomLevel = newLevel;
            }
        }
    }

    public void Awake() {
        for (int i = 1; i <= GameService.GameConfig.maxKingdomLevel; i++) {
            // Each level's total is the previous total plus i * kingdomLevelExpBase * Ceil(i /
            // kingdomLevelFactor). For example, with a base of 10 and a ceiling of 1 for levels 1
            // and 2, the table runs 0, 10, 30.
            var exp = (int)(levelExpMap[i - 1] + i * GameService.GameConfig.kingdomLevelExpBase * Mathf.Ceil(i / GameService.GameConfig.kingdomLevelFactor));
            levelExpMap.Add(exp);
        }
        maxExperience = levelExpMap[GameService.GameConfig.maxKingdomLevel];
    }

    public void Add(int value, float animationDelay = 0) {
        int prevLevel = KingdomLevel;

        Experience += value;

        // Only one analytics event is sent even when a single Add jumps several levels.
        if (prevLevel != KingdomLevel) {
            AnalyticsManager.TrackEvent(EventName.KINGDOM_LEVEL_UP, new EventDescription(EventDescriptionField.KINGDOM_LEVEL, KingdomLevel.ToString()));
        }

        SendExpChangedEvent(animationDelay);
    }

    private void SendExpChangedEvent(float animationDelay) {
        if (onExperienceChanged != null) {
            int expForNextLevel = GetExpForLevel(KingdomLevel + 1);
            int expForCurrentLevel = GetExpForLevel(KingdomLevel);
            var xpData = new XpData(KingdomLevel, Experience, expForNextLevel, expForCurrentLevel);
            // A zero delay notifies synchronously. Otherwise the XpData is built now, so delayed
            // listeners receive the values as they were at Add time.
            if (Mathf.Approximately(animationDelay, 0)) {
                onExperienceChanged.Invoke(xpData);
            }
            else {
                StartCoroutine(DelayedExpChangedEvent(new object[] { animationDelay, xpData }));
            }
        }
    }

    private IEnumerator DelayedExpChangedEvent(object[] par) {
        var delay = (float)par[0];
        var data = (XpData)par[1];
        yield return new WaitForSeconds(delay);
        // Listeners are checked again because they may have been cleared while the coroutine
        // waited.
        if (onExperienceChanged != null) {
            onExperienceChanged.Invoke(data);
        }
    }

    public int GetExpForLevel(int level) {
        // Levels at or above the maximum read the top total, so asking for KingdomLevel + 1 at the
        // top level still works. It returns 0 while only the level 0 entry exists.
        return levelExpMap.Count > 1 ? levelExpMap[level >= GameService.GameConfig.maxKingdomLevel ? GameService.GameConfig.maxKingdomLevel : level] : 0;
    }

    public IntegerSnapshot TakeSnapshot() {
        return new IntegerSnapshot(Experience);
    }

    public void ApplySnapshot(IntegerSnapshot snapshot) {
        Experience = snapshot.value;
        // Passes the restored level to the reward manager.
        GameService.LevelRewardManager.SetLastKingdomLevel(KingdomLevel);
    }

    public int CalculateKingdomLevel(int experience) {
        // Fast path: keep the current level while experience is still at or above its threshold
        // and the level is the maximum or the next threshold is not reached. IsLevelUnchanged
        // reads the stored Experience rather than the argument; inside the setter the two are
        // equal because the field is assigned first.
        if (levelExpMap[KingdomLevel] <= experience && (IsMaxLevel() || IsLevelUnchanged())) {
            return KingdomLevel;
        }
        // Otherwise returns the highest level whose total is at or below the experience. For
        // example, with the table 0, 10, 30, a value of 15 gives level 1, and a negative value
        // gives -1.
        return levelExpMap.FindLastIndex(el => el <= experience);
    }

    private bool IsLevelUnchanged() {
        return levelExpMap[KingdomLevel + 1] > Experience;
    }

    private bool IsMaxLevel() {
        return KingdomLevel == GameService.GameConfig.maxKingdomLevel;
    }

    public delegate void OnExperienceChanged(XpData xpData);
}
