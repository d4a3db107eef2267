/// <summary>
/// Opens the IAP shop when clicked. Its notification shows only when the daily item is off cooldown
/// and the highest unlocked level has reached the notification threshold.
/// </summary>
public class IapShopExplorationItem : ExplorationItem
{
    public override void OnClicked()
    {
        battleUi.OnIapShopClicked();
    }

    private void Update()
    {
        notification.gameObject.SetActive(!GameService.ShopManager.IsDailyItemOnCooldown() &&
                                          !(GameService.BattleSlotScratchVault.HighestUnlockedLevel <
                                            GameService.GameConfig.unitLevelNotificationTreshhold));
    }
}
