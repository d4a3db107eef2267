/// <summary>
/// Confirmation popup for trashing a unit; Init must set the slot first, because confirming reads
/// that unit's merge level before the slot is emptied, then logs it to analytics and closes.
/// </summary>
public class DeleteUnitPopup : Popup
{
    private int slotID;

    public void Init(int slotID)
    {
        this.slotID = slotID;
    }

    public void OnConfirmationClick()
    {
        var mergeLevel = BattleService.UnitSpawner.GetUnitBySlotId(slotID).stats.mergeLevel;
            
        GameService.BattleSlotScratchVault.RemoveItemFromSlot(slotID);
        BattleService.BattleController.HideSpellSpawnArea();
            
        AnalyticsManager.TrackEvent(EventName.USE_TRASH_BIN, new EventDescription(EventDescriptionField.UNIT_MERGE_LEVEL, mergeLevel.ToString()));
        OnCloseClick();
    }

    public void OnCancelClick()
    {
        OnCloseClick();
    }
}
