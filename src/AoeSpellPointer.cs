/*
 * Shows the pointer once AoE spells are unlocked and until the first AoE spell use, ignoring the
 * quest lists.
 */
using UnityEngine;

public class AoeSpellPointer : UIPointer
{
	protected override bool GetAnimatorShowState()
	{
		return !GameService.GameStats.firstAoeSpellUse && GameService.AoeManager.IsAoeSpellUnlocked();
	}
}
