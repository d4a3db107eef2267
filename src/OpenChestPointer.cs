/*
 * Shows the pointer while the base quest rule passes and any battle slot holds a chest. Before the
 * first chest is opened, Start places the pointer over the chest slot once.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

public class OpenChestPointer : UIPointer 
{
	protected override bool GetAnimatorShowState()
	{
		return base.GetAnimatorShowState() && 
			GameService.BattleSlotScratchVault.slots.Any(s => s.HasChest());
	}

	protected override void Start () 
	{
		base.Start();
		if (!GameService.GameStats.wasFirstChestOpen)
		{
			StartCoroutine(SetupPointerPosition());
		}
	}

	private IEnumerator SetupPointerPosition()
	{
		// Waits one frame, so the slot lookups run after this frame's Start calls; with no chest
		// slot, the pointer stays where it is.
		yield return null;
		var slotWithChest = GameService.BattleSlotScratchVault.slots.Find(s => s.HasChest());
		if (slotWithChest == null) yield break;
		var slotTransformPosition = BattleService.BattleController.unitsBar.inventorySlots
				.Find(s => s.id == slotWithChest.slotId).transform.localPosition;
		// Copies the slot's local position, not its world position.
		transform.localPosition = slotTransformPosition;
	}
}
