/*
 * Spawns chests into battle slots on two timers that advance every frame. Common chests follow a
 * cooldown that a permanent bonus shortens, and legendary chests follow a fixed frequency once the
 * highest unlocked level reaches a minimum tier. Offline time is turned into a batch of chests,
 * and a tutorial flag is set after enough clicks to speed up the timer.
 */
using System;
using UnityEngine;

public class BattleChestSpawner : MonoBehaviour {
    private float commonChestSpawnTimer;
    private float premiumChestSpawnTimer;
    private int tutorialClickCounter;

    void Update() {
        commonChestSpawnTimer += Time.deltaTime;
        premiumChestSpawnTimer += Time.deltaTime;

        // The timer resets to zero instead of subtracting the cooldown, so any overshoot is
        // dropped and at most one common chest spawns per frame.
        if (commonChestSpawnTimer >= GetCommonChestCooldown()) {
            commonChestSpawnTimer = 0;
            AddChest(ChestType.COMMON);
        }

        if (ShouldSpawnPremiumChest()) {
            premiumChestSpawnTimer = 0;
            AddChest(ChestType.LEGENDARY);
        }
    }

    private bool ShouldSpawnPremiumChest() {
        return IsPremiumChestMinUnitLevelReached() && premiumChestSpawnTimer >= GameService.GameConfig.premiumChestSpawnFreq;
    }

    private bool IsPremiumChestMinUnitLevelReached() {
        return GameService.BattleSlotScratchVault.HighestUnlockedLevel >= GameService.GameConfig.premiumChestMinTier;
    }

    /// <summary>
    /// A common chest is dropped when no slot is free; only a legendary chest is queued in that
    /// case.
    /// </summary>
    public void AddChest(ChestType chestType) {
        BattleSlotVault battleSlotVault = GameService.BattleSlotScratchVault;
        
        if (battleSlotVault.IsAnySlotAvailable()) {
            battleSlotVault.AddChestToSlot(battleSlotVault.GetFirstAvailableSlotIndex(), chestType);
        } else if (chestType == ChestType.LEGENDARY) {
            battleSlotVault.AddChestToQueue(chestType);
        }
    }

    public void HandleOfflineChestsSpawn(float offlineTime) {
        commonChestSpawnTimer = 0;
        premiumChestSpawnTimer = 0;
        
        CalculateOfflineChests(offlineTime);
    }

    private void CalculateOfflineChests(float offlineTime) {
        // Counts round to the nearest whole number, so 100 seconds offline with a 60-second
        // cooldown gives 2 common chests, and at most one legendary chest is added however many
        // would fit.
        int numNormalChests = Mathf.RoundToInt(offlineTime / GetCommonChestCooldown());
        int numLegendaryChests = Mathf.RoundToInt(offlineTime / GameService.GameConfig.premiumChestSpawnFreq);
        if (numLegendaryChests >= 1 && IsPremiumChestMinUnitLevelReached()) {
            AddChest(ChestType.LEGENDARY);
        }

        for (int i = 0; i < numNormalChests; i++) {
            AddChest(ChestType.COMMON);
        }
    }

    public int GetMinChestLevel() {
        // Scales the highest unlocked level by a coefficient and rounds halves up; for example,
        // level 5 with a coefficient of 0.5 gives 2.5, which rounds to 3.
        return (int)Math.Round((double)(GameService.BattleSlotScratchVault.HighestUnlockedLevel * GameService.GameConfig.normalChestUnitMinLevelCoeff), MidpointRounding.AwayFromZero);
    }

    public int GetMaxChestLevel() {
        return (int)Math.Round((double)(GameService.BattleSlotScratchVault.HighestUnlockedLevel * GameService.GameConfig.normalChestUnitMaxLevelCoeff), MidpointRounding.AwayFromZero);
    }

    public void ShortenCommonChestTimer() {
        // Sets the elapsed time against the unreduced frequency, so the onboarding spawn time,
        // minus any permanent reduction, remains before the next common chest.
        commonChestSpawnTimer = GameService.GameConfig.normalChestSpawnFreq - GameService.GameConfig.onboardingChestSpawnTime;
    }

    public float GetTimeToNextChest() {
        return GetCommonChestCooldown() - commonChestSpawnTimer;
    }

    public float GetNormalizedProgressToNextChest() {
        return commonChestSpawnTimer / GetCommonChestCooldown();
    }

    public float SpeedUpTimer() {
        tutorialClickCounter++;
        CheckTutorial();
        float speedUpTime = GameService.GameConfig.chestTimerSpeedUpSeconds;
        // Adding to the elapsed time brings the next common chest closer, and Update spawns it on
        // the next frame once the cooldown is reached.
        commonChestSpawnTimer += speedUpTime;
        return speedUpTime;
    }

    private void CheckTutorial() {
        if (tutorialClickCounter >= GameService.GameConfig.tutorialChestTimerClicks) {
            if (!GameService.GameStats.isChestTimerTutorialDone) {
                GameService.GameStats.isChestTimerTutorialDone = true;
            }
        }
    }

    private float GetCommonChestCooldown() {
        return GameService.GameConfig.normalChestSpawnFreq - GameService.PermanentBonusesManager.chestTimerReduction;
    }
}
