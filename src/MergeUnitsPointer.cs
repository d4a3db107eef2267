/*
 * Points from a merge-ready unit slot to another slot holding the same unit, as a merge hint.
 * Update finds the pair one stage per frame, then builds a looping DOTween path between the two
 * inventory slot transforms. Vault events clear the pair so the search restarts; a merge also
 * resets the idle timer. Visibility comes from the base Update through the overridden show rule.
 */
using DG.Tweening;
using UnityEngine;

public class MergeUnitsPointer : UIPointer
{
	private BattleSlotVault slotVault;
	private BattleUnitsBar unitsBar;

	private BattleSlot firstUnitSlot;
	private BattleSlot secondSlot;
	private Sequence animationSequence;

	private float hintTimer;

	protected override void Start()
	{
		base.Start();
		
		slotVault = GameService.BattleSlotScratchVault;
		unitsBar = BattleService.BattleController.unitsBar;
		// These are static events, so OnDestroy must remove the handlers or the vault keeps
		// calling a destroyed pointer.
		BattleSlotVault.onUnitsMerge += OnUnitMerged;
		BattleSlotVault.onSlotSwapped += OnSlotSwapped;

		// Hide runs after base.Start, which sets animationSpine.
		Hide();
	}

	void OnDestroy()
	{
		BattleSlotVault.onUnitsMerge -= OnUnitMerged;
		BattleSlotVault.onSlotSwapped -= OnSlotSwapped;
	}
	
	private void OnSlotSwapped(int slot1, int slot2)
	{
		ResetTargets();
	}

	private void OnUnitMerged()
	{
		ResetTargets();
		// A merge restarts the wait, so the hint returns only after timeBetweenMergeHint seconds;
		// a swap keeps the elapsed time.
		hintTimer = 0f;
	}

	private void ResetTargets()
	{
		// With both slots cleared, Update searches again on the next frame; the sequence loses its
		// loop setting and is restarted.
		firstUnitSlot = null;
		secondSlot = null;
		animationSequence.SetLoops(0);
		animationSequence.Restart(true, -1);
	}

	protected override void Update()
	{
		hintTimer += Time.deltaTime;

		// Stage one picks a merge-ready slot; stage two finds its partner and builds the animation
		// once, because secondSlot is then set.
		if (firstUnitSlot == null)
		{
			firstUnitSlot = slotVault.GetMergeReadyUnitSlot();
		}
		else if (secondSlot == null)
		{
			FindMergeTarget();
			SetupAnimation();
		}

		base.Update();
	}


	protected override bool GetAnimatorShowState()
	{
		// Skips the base quest check. The hint needs the highest unlocked level below the config
		// cap, enough idle time and a found pair.
		return GameService.BattleSlotScratchVault.HighestUnlockedLevel < GameService.GameConfig.maxUnitLevelForMergeHint
		       && hintTimer >= GameService.GameConfig.timeBetweenMergeHint && secondSlot != null;
	}
	

	private void FindMergeTarget()
	{
		// Matches by unit id in a different slot; the result is null when the first unit has no
		// partner.
		secondSlot = slotVault.slots.Find(s => s.unitId == firstUnitSlot.unitId && s.slotId != firstUnitSlot.slotId);
	}

	void SetupAnimation()
	{
		var firstUnitSlotTransform = unitsBar.inventorySlots.Find(s => s.id == firstUnitSlot.slotId).transform;
		var secondUnitSlotTransform = unitsBar.inventorySlots.Find(s => s.id == secondSlot.slotId).transform;

		transform.position = firstUnitSlotTransform.position;

		// Kills the previous loop before replacing it, so two sequences never drive the transform
		// at once.
		animationSequence.Kill(false);

		animationSequence = DOTween.Sequence();
		// Each cycle jumps to the first slot and shows, waits 0.5 s, glides for 1.5 s to the
		// partner and hides, then holds for 0.5 s; it repeats forever.
		animationSequence.Append(transform.DOMove(firstUnitSlotTransform.position, 0.01f).OnComplete(Show));
		animationSequence.Append(transform.DOMove(secondUnitSlotTransform.position, 1.5f).SetDelay(0.5f).OnComplete(Hide));
		animationSequence.Append(transform.DOMove(secondUnitSlotTransform.position, 0.5f));
		animationSequence.SetLoops(-1);
	}
}
