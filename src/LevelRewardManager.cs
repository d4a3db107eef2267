/*
 * Watches experience changes and reacts when the kingdom level differs from the last one seen: it
 * unlocks the next battle slot, grants the configured premium currency, opens the level-up popup
 * and notifies listeners. SetLastKingdomLevel must seed the stored level before changes arrive,
 * because the field starts at zero and the first differing level counts as a level-up. Start
 * subscribes to the vault and OnDestroy unsubscribes.
 */
using UnityEngine;

public class LevelRewardManager : VelravexBehaviour
{
    public GameObject levelUpPanelPrefab;
    int
        lastKingdomLevel;

    public delegate void OnKingdomLevelChanged(int level);
    public OnKingdomLevelChanged onKingdomLevelChanged;

    private void Start()
    {
        GameService.ExperienceVault.onExperienceChanged += CheckKingdomLevelChange;
    }
    private void OnDestroy()
    {
        GameService.ExperienceVault.onExperienceChanged -= CheckKingdomLevelChange;
    }

    public void SetLastKingdomLevel(int level)
    {
        lastKingdomLevel = level;
    }

    private void ShowLevelUpDialog(int level)
    {
        GameObject prefab = GameService.AssetFactory.GetAsset("logic", "Level Up Popup");
        LevelUpPopup levelUpPopup = GameService.PopupsManager.InstantiatePopup<LevelUpPopup>(prefab);
        levelUpPopup.Init(level, GetPremiumCurrencyBonusForLevel(level));
    }

    private void CheckKingdomLevelChange(XpData xpData)
    {
        // Any difference triggers exactly one reward, so a jump of two levels unlocks one slot and
        // grants one bonus, and a lower level also triggers.
        if(lastKingdomLevel != xpData.kingdomLevel)
        {
            GameService.BattleSlotScratchVault.UnlockNextSlot();
            GameService.CurrencyManager.Add(Currency.PREMIUM_CURRENCY, GetPremiumCurrencyBonusForLevel(xpData.kingdomLevel));
            ShowLevelUpDialog(xpData.kingdomLevel);
            lastKingdomLevel = xpData.kingdomLevel;
            // The level is stored before listeners run, so they see the new value.
            onKingdomLevelChanged?.Invoke(lastKingdomLevel);
        }
    }

    /// <summary>
    /// Returns the same configured amount for every level.
    /// </summary>
    private int GetPremiumCurrencyBonusForLevel(int level)
    {
        return GameService.GameConfig.premiumCurrencyPerLevelUp;
    }
}
