/// <summary>
/// Opens the timed boosts panel when clicked. Each frame its notification shows only while no timed
/// bonus is active and the highest unlocked level has reached the notification threshold.
/// </summary>
public class BoostsExplorationItem : ExplorationItem
{
    public override void OnClicked()
    {
        battleUi.OnTimedBoostsClicked();
    }

    private void Update()
    {
        notification.gameObject.SetActive(!GameService.DpsBonusController.IsTimedBonusActive() &&
                                          !(GameService.BattleSlotScratchVault.HighestUnlockedLevel <
                                            GameService.GameConfig.unitLevelNotificationTreshhold));
    }
}
