/// <summary>
/// Shows the pointer while the quick-buy tutorial is unfinished and quick buy is available, but
/// never while a merge-ready slot exists; the quest lists are ignored.
/// </summary>
public class QuickBuyPointer : UIPointer
{
	public UnitQuickBuy quickBuy;
	
	protected override bool GetAnimatorShowState()
	{
		return !GameService.GameStats.isQuickBuyTutorialDone && quickBuy.IsQuickBuyAvailable()
		                                                     && GameService.BattleSlotScratchVault.GetMergeReadyUnitSlot() == null;
	}
}
