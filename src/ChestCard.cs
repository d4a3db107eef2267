/*
 * A chest in a battle slot that rolls a unit merge level in Init. On click, a common chest puts
 * that unit straight into its slot, while a legendary chest opens a premium popup with the same
 * level. Start picks the Spine skin for the chest type and queues the create animation followed by
 * a looping idle. RemoveSelf plays the open animation if the chest was clicked and lets the
 * Complete handler destroy the object when it ends; otherwise it destroys the object at once. Init
 * has to run before Start, because the skin depends on chestType.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Spine;
using Spine.Unity;
using UnityEngine;
using PK;

public class ChestCard : InventoryCard {

	private const int TRACK_DEFAULT = 0;
	private const float IDLE_ANIMATION_DELAY_MAX = 2f;

	private const string ANIMATION_CREATE = "create";
	private const string ANIMATION_IDLE = "idle";
	private const string ANIMATION_OPEN = "open";

	public SkeletonGraphic chestSpine;
	public SkeletonGraphic glowSpine;

	public ChestType chestType { get; private set; }

	private int unitIndex;

	private bool wasClicked;

	/// <summary>
	/// Only COMMON and LEGENDARY have skins; Start throws on a lookup for any other chest type.
	/// </summary>
	private Dictionary<ChestType, string> skinDictionary = new Dictionary<ChestType, string> {
		{ChestType.COMMON, "ordinary"},
		{ChestType.LEGENDARY, "rare"},
	};


	public void Init(int slotId, ChestType type) {
		cardSlotId = slotId;
		chestType = type;
		// The level is rolled once here, so the common reward and the premium popup both use this
		// same pre-rolled level.
		unitIndex = GetRandomChestLevel(GameService.BattleSlotScratchVault.HighestUnlockedLevel);
	}

	private void Start() {
		chestSpine.Skeleton.SetSkin(skinDictionary[chestType]);
		chestSpine.AnimationState.SetAnimation(0, ANIMATION_CREATE, false);
		chestSpine.AnimationState.AddAnimation(0, ANIMATION_IDLE, true, 0);
		chestSpine.AnimationState.Complete += OnAnimationComplete;
	}

	public void OnClick() {
		wasClicked = true;

		if (chestType == ChestType.COMMON) {
			AnalyticsManager.TrackOnboarding(EventName.FIRST_OPEN_CHEST);
			GameService.GameStats.wasFirstChestOpen = true;

			UnitID id = GameService.UnitVault.GetUnitByMergeLevel(unitIndex).id;
			// The slot is cleared before the unit is added, so the slot ends up holding only the
			// rolled unit.
			GameService.BattleSlotScratchVault.ClearSlot(cardSlotId);
			GameService.BattleSlotScratchVault.AddUnitToSlot(id, cardSlotId);
		} else {
			CreatePremiumChestPopup();
		}
	}

	private void CreatePremiumChestPopup() {
		GameObject prefab = GameService.AssetFactory.GetAsset("logic", "Premium Chest Popup");
		GameService.PopupsManager.InstantiatePopup<PremiumChestPopup>(prefab).Init(unitIndex, cardSlotId);
	}

	private int GetRandomChestLevel(int highestLevel) {
		int minLevel;
		int maxLevel;

		// Below the configured threshold, the range comes from the chest spawner. At or above it,
		// the range trails the highest unlocked level: for example, highest 10 with a max offset
		// of 3 and a min offset of 1 gives 7..9.
		if (highestLevel < GameService.GameConfig.normalChestLevelToChangeCoeffToOffset) {
			minLevel = GameService.BattleChestSpawner.GetMinChestLevel();
			maxLevel = GameService.BattleChestSpawner.GetMaxChestLevel();
		} else {
			minLevel = highestLevel - GameService.GameConfig.normalChestUnitMaxLevelOffset;
			maxLevel = highestLevel - GameService.GameConfig.normalChestUnitMinLevelOffset;
		}

		// The int overload of Random.Range excludes its upper bound, hence the +1 so that maxLevel
		// can be rolled.
		int randomLevel = UnityEngine.Random.Range(minLevel, maxLevel + 1);

		if (chestType == ChestType.LEGENDARY) {
			randomLevel += GameService.GameConfig.premiumChestUnitLevelBonus;
		}

		// The clamp keeps the legendary bonus from passing the highest unlocked level; for
		// example, 9 plus a bonus of 2 gives 11, which becomes 10.
		return Mathf.Min(randomLevel, highestLevel);
	}

	private void OnAnimationComplete(TrackEntry trackentry) {
		// Only the end of the open animation destroys the card, and completions of create or idle
		// are ignored. The handler is removed first so it does not outlive the object.
		if (trackentry.Animation?.Name == ANIMATION_OPEN) {
			chestSpine.AnimationState.Complete -= OnAnimationComplete;
			Destroy(gameObject);
		}
	}


	public override void RemoveSelf() {
		if (wasClicked) {
			chestSpine.AnimationState.SetAnimation(0, ANIMATION_OPEN, false);
			glowSpine.AnimationState.SetAnimation(0, ANIMATION_OPEN, false);
		} else {
			// No open animation will fire Complete on this path, so the handler is removed here
			// before destroying.
			chestSpine.AnimationState.Complete -= OnAnimationComplete;
			Destroy(gameObject);
		}
	}

}
