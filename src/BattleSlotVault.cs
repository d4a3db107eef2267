/*
 * Owns the list of battle slots and a bounded queue of chests waiting for space. Callers change
 * slots through its methods, which check unlock state and raise static events for views. Removing
 * an item or unlocking a slot pulls the next queued chest into that slot. Merging turns two units
 * into the upgraded unit, grants XP and tracks the highest merge level reached, and all of this
 * state round-trips through BattleSlotsSnapshot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuickEngine.Extensions;
using UnityEngine;

public class BattleSlotVault
{
	[HideInInspector]
	public List<BattleSlot> slots = new List<BattleSlot>();

	/// <summary>
	/// Chests waiting for a free slot, capped at the configured maximum; a chest added while the
	/// queue is full is dropped.
	/// </summary>
	public Queue<ChestType> queuedItems = new Queue<ChestType>();

	/// <summary>
	/// Raised with the slot, whether the unit came from a merge, and an optional spawn position.
	/// </summary>
	public static Action<BattleSlot, bool, Vector3?> onItemAdded;

	public static Action<int> onItemRemoved;

	public static Action onUnitsMerge;

	public static Action<int> onSlotUnlocked;

	public static Action<int, int> onSlotSwapped;

	/// <summary>
	/// Counts premium slots bought, which sets the price of the next premium slot.
	/// </summary>
	private int numberOfPremiumSlotsUnlocked;

	public int HighestUnlockedLevel { get; set; }

	public BattleSlotVault()
	{
		GameConfig gameConfig = GameService.GameConfig;
		// Example: with 9 slots, 2 premium and 3 unlocked, slots 7 and 8 are premium and slots 0
		// to 2 start unlocked.
		int firstPremiumSlot = gameConfig.totalNumberOfSlots - gameConfig.numberOfPremiumSlots;
		for (int i = 0; i < gameConfig.totalNumberOfSlots; i++)
		{
			slots.Add(BattleSlot.CreateBattleSlot(i, i >= firstPremiumSlot, i < gameConfig.unlockedSlots));
		}
	}

	public void SwapSlots(int firstSlotId, int secondSlotId)
	{
		// Both slots must be unlocked; otherwise nothing changes and no event fires.
		if (IsSlotUnlocked(firstSlotId) && IsSlotUnlocked(secondSlotId))
		{
			BattleSlot firstSlot = slots[firstSlotId];
			BattleSlot secondSlot = slots[secondSlotId];
			slots[firstSlotId].SwapContent(secondSlot);
			slots[secondSlotId].SwapContent(firstSlot);
			onSlotSwapped?.Invoke(firstSlotId, secondSlotId);
		}
	}

	public void SetUnitSpawned(int slotId, bool spawned)
	{
		slots[slotId].isSpawned = spawned;
	}

	public bool IsSpawned(int slotId)
	{
		return slots[slotId].isSpawned;
	}

	public void AddUnitToSlot(UnitID unitId, int slotId, bool isMerged = false, Vector3? spawnPosition = null)
	{
		// Adds to a locked slot are ignored without an event.
		if (IsSlotUnlocked(slotId))
		{
			slots[slotId].AddUnitId(unitId);
			if (onItemAdded != null)
			{
				onItemAdded(slots[slotId], isMerged, spawnPosition);
			}
		}
	}

	public void AddChestToSlot(int slotId, ChestType chestType)
	{
		if (IsSlotUnlocked(slotId))
		{
			slots[slotId].AddChest(chestType);
			if (onItemAdded != null)
			{
				onItemAdded(slots[slotId], false, null);
			}
		}
	}

	public void AddChestToQueue(ChestType chest)
	{
		if (queuedItems.Count < GameService.GameConfig.chestsMaxQueueCount)
		{
			queuedItems.Enqueue(chest);
		}
	}

	private void UpdateQueue(int slotId)
	{
		if (queuedItems.Count > 0 && slots[slotId].IsEmpty())
		{
			AddChestToSlot(slotId, queuedItems.Dequeue());
		}
	}

	public int GetFirstAvailableSlotIndex()
	{
		for (var i = 0; i < slots.Count; i++)
		{
			// Slots are scanned in index order, so the lowest empty unlocked slot wins; -1 means
			// there is none.
			if (slots[i].IsEmpty() && IsSlotUnlocked(i))
			{
				return i;
			}
		}

		return -1;
	}

	public bool IsSlotUnlocked(int slotIndex)
	{
		return slots[slotIndex].isUnlocked;
	}

	public bool IsPremiumSlot(int id)
	{
		// This matches by slotId rather than by list index.
		return slots.Find((BattleSlot s) => s.slotId == id).isPremiumSlot;
	}

	public void RemoveItemFromSlot(int slotNumber)
	{
		slots[slotNumber].ClearSlot();
		if (onItemRemoved != null)
		{
			onItemRemoved(slotNumber);
		}

		// The freed slot is refilled from the queue here. ClearSlot below skips this step, so
		// MergeUnits can place the upgraded unit in the slot it cleared.
		UpdateQueue(slotNumber);
	}

	public void ClearSlot(int slotNumber)
	{
		slots[slotNumber].ClearSlot();
		if (onItemRemoved != null)
		{
			onItemRemoved(slotNumber);
		}
	}

	public void MergeUnits(int slotToMergeFrom, int slotToMergeInto, UnitID unitId, Vector3 spawnPosition)
	{
		// A null result skips the merge and leaves every slot unchanged.
		Unit unitMergeInto = GameService.UnitVault.GetUnitMergeInto(unitId);
		if (unitMergeInto != null)
		{
			// The target is cleared and refilled before the source is freed, so only the source
			// slot can take a queued chest.
			ClearSlot(slotToMergeInto);
			AddUnitToSlot(unitMergeInto.id, slotToMergeInto, true, spawnPosition);
			RemoveItemFromSlot(slotToMergeFrom);
			GameService.CurrencyManager.Add(Currency.XP, GameService.UnitVault.GetMergeXpAmount(unitMergeInto.id));
			int mergeLevel = GameService.UnitVault.GetMergeLevel(unitMergeInto.id);
			GameService.GameStats.isMergeUnitsTutorialDone = true;
			if (onUnitsMerge != null)
			{
				onUnitsMerge();
			}

			// Only a merge level above the previous highest fires the analytics event and the
			// unlock popup.
			if (mergeLevel > HighestUnlockedLevel)
			{
				HighestUnlockedLevel = mergeLevel;
				AnalyticsManager.TrackEvent(EventName.UNIT_UNLOCK,
					new EventDescription(EventDescriptionField.UNIT_MERGE_LEVEL, mergeLevel.ToString()));
				ShowUnlockedPopup();
			}
		}
	}

	public double GetUnitsDps()
	{
		var dps = 0.0;
		foreach (var slot in slots)
		{
			if (slot.HasUnit())
			{
				Unit unit = GameService.UnitVault.GetUnit(slot.unitId);
				dps += unit.stats.dps;
			}
		}

		return dps;
	}

	public double GetUnitDpsWithoutTimedMultiplier()
	{
		if (!GameService.DpsBonusController.IsTimedBonusActive())
			return GetUnitsDps();
		
		// Example: with a timed bonus of 2, a total of 200 DPS is reported as 100.
		return GetUnitsDps() / GameService.GameConfig.timedDpsBonus;
	}
	

	private void ShowUnlockedPopup()
	{
		int highestUnlockedLevel = GameService.BattleSlotScratchVault.HighestUnlockedLevel;
		Unit unitByMergeLevel = GameService.UnitVault.GetUnitByMergeLevel(highestUnlockedLevel);
		GameObject asset = GameService.AssetFactory.GetAsset("logic", "Unit Unlocked Popup");
		GameService.PopupsManager.InstantiatePopup<UnitUnlockedPopup>(asset);
		GameService.UIEffectsManager.ShowConfettiAnimation();
		
	}

	public BattleSlotsSnapshot TakeSnapshot()
	{
		return new BattleSlotsSnapshot(slots, HighestUnlockedLevel, numberOfPremiumSlotsUnlocked, queuedItems);
	}

	public void ApplySnapshot(BattleSlotsSnapshot snapshot)
	{
		if (snapshot != null && snapshot.slots != null)
		{
			// The new list holds the snapshot's slot objects. A null snapshot or slot list leaves
			// all state untouched, and a null chest queue keeps the current queue.
			slots = new List<BattleSlot>(snapshot.slots);
			HighestUnlockedLevel = snapshot.highestUnlockedLevel;
			numberOfPremiumSlotsUnlocked = snapshot.numberOfPremiumSlotsUnlocked;
			if (snapshot.chestQueue != null)
			{
				queuedItems = new Queue<ChestType>(snapshot.chestQueue);
			}
		}
	}

	public void UnlockNextSlot()
	{
		// Picks the first locked slot that is not premium, in index order.
		int slotId = slots.FindIndex((BattleSlot s) => !s.isUnlocked && !s.isPremiumSlot);
		
		if (slotId >= 0)
		{
			UnlockSlot(slotId);
		}
	}

	private void UnlockSlot(int slotId)
	{
		slots[slotId].UnlockSlot();
		if (onSlotUnlocked != null)
		{
			onSlotUnlocked(slotId);
		}

		// A slot that has just been unlocked can take a queued chest at once.
		UpdateQueue(slotId);
	}

	public void UnlockGemsSlots(int slotId)
	{
		numberOfPremiumSlotsUnlocked++;
		UnlockSlot(slotId);
	}

	public int CalculatePremiumSlotCost()
	{
		// Example: with a base cost of 100 and 2 premium slots bought, the next one costs 300.
		return (int) (GameService.GameConfig.basePremiumSlotCost * (numberOfPremiumSlotsUnlocked + 1));
	}

	public bool IsAnySlotAvailable()
	{
		return GetFirstAvailableSlotIndex() != -1;
	}

	public int GetLowestMergeLevel()
	{
		var unitSlots = slots.FindAll(s => s.HasUnit());
		
		if (!unitSlots.IsNullOrEmpty())
		{
			// The smallest merge level among slots holding units; 0 when no slot holds one.
			return unitSlots.Select(s=> GameService.UnitVault.GetMergeLevel(s.unitId)).Min();
		}
		
		return 0;
	}

	public BattleSlot GetMergeReadyUnitSlot()
	{
		List<BattleSlot> unitSlots = slots.FindAll(s => s.HasUnit());

		if (unitSlots.IsNullOrEmpty())
		{
			return null;
		}

		// Groups the unit slots by unit id and takes the first id held by two or more slots, then
		// returns the first slot holding it.
		var duplicatedUnitId = unitSlots.GroupBy(s => s.unitId)
			.Where(u => u.Count() > 1)
			.Select(u => u.Key)
			.FirstOrDefault();

		return unitSlots.Find(s => s.unitId == duplicatedUnitId);
	}
	
	public void FixSlots()
	{
		var gameConfig = GameService.GameConfig;
		// Example: with 3 starting slots and kingdom level 2, slots 0 to 4 end up unlocked.
		int maxUnlockedSlot = gameConfig.unlockedSlots + GameService.ExperienceVault.KingdomLevel;
		int premiumSlotId = gameConfig.totalNumberOfSlots - gameConfig.numberOfPremiumSlots;
		
		for (int i = 0; i < slots.Count; i++)
		{
			// Premium flags are recomputed from the config, overriding whatever a snapshot stored.
			slots[i].isPremiumSlot = i >= premiumSlotId;
			
			if (i < maxUnlockedSlot)
			{
				// Slots that are already unlocked go through UnlockSlot again, which raises
				// onSlotUnlocked and may pull a queued chest each time.
				UnlockSlot(i);
			}
		}
	}
}
