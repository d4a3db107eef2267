/*
 * Keeps the pointer over the first free battle slot. Shows it while the base quest rule passes,
 * the chest timer tutorial is unfinished and a slot is free.
 */
using System.Linq;

public class ChestTimerPointer : UIPointer
{
	protected override void Update()
	{
		var freeSlotIndex = GameService.BattleSlotScratchVault.GetFirstAvailableSlotIndex();
		if (freeSlotIndex >= 0)
		{
			// First throws if no inventory slot has this id; a negative index leaves the pointer
			// where it was.
			transform.position = BattleService.BattleController.unitsBar.inventorySlots
				.First(s => s.id == freeSlotIndex).transform.position;
		}

		base.Update();
	}

	protected override bool GetAnimatorShowState()
	{
		return base.GetAnimatorShowState() && !GameService.GameStats.isChestTimerTutorialDone &&
		       GameService.BattleSlotScratchVault.IsAnySlotAvailable();
	}
}
