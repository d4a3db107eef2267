/*
 * Keeps the battle bar's card views in step with the slot vault. Awake builds one InventorySlot
 * per configured slot, with ids matching list indexes, and subscribes to the vault's static
 * events. Additions create unit or chest cards in unlocked slots, and removals despawn the slot's
 * unit and destroy its card. Merge and swap requests are turned back into vault calls, whose
 * events then rebuild the cards. OnDestroy unsubscribes, so the static events do not keep calling
 * a destroyed bar.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PK;

public class BattleUnitsBar : MonoBehaviour
{
    public Transform container;
    /// <summary>
    /// A slot's index in this list equals its id, and AddUnitCard and AddChest depend on that.
    /// </summary>
    public List<InventorySlot> inventorySlots = new List<InventorySlot>();
    /// <summary>
    /// Live cards, looked up by cardSlotId; at most one card per slot is expected, since Find
    /// returns the first match.
    /// </summary>
    private List<InventoryCard> cards = new List<InventoryCard>();
    public GameObject inventorySlotPrefab;
    [HideInInspector]
    public BattleCard draggedCard;
    public GameObject chestCardPrefab;

    private void Awake()
    {
        BattleSlotVault.onItemAdded += OnItemAdded;
        BattleSlotVault.onSlotUnlocked += UpdateSlotView;
        BattleSlotVault.onItemRemoved += OnItemRemoved;
        BattleSlotVault.onSlotSwapped += SwapCards;
        
        for (int i = 0; i < GameService.GameConfig.totalNumberOfSlots; i++)
        {
            var slot = Instantiate(inventorySlotPrefab, container, false).GetComponent<InventorySlot>();
            slot.id = i;
            inventorySlots.Add(slot);
        }
    }

    private void OnDestroy()
    {
        BattleSlotVault.onItemAdded -= OnItemAdded;
        BattleSlotVault.onSlotUnlocked -= UpdateSlotView;
        BattleSlotVault.onItemRemoved -= OnItemRemoved;
        BattleSlotVault.onSlotSwapped -= SwapCards;
    }

    public void OnItemAdded(BattleSlot battleSlot, bool isMerged, Vector3? spawnPosition = null)
    {
        var card = GetCardFromSlot(battleSlot.slotId);

        if (battleSlot.HasUnit())
        {
            AddUnitCard(battleSlot, isMerged, spawnPosition);
        }
        else if (battleSlot.HasChest())
        {
            AddChest(battleSlot);
        }
    }

    private void OnItemRemoved(int slotId)
    {
        var card = GetCardFromSlot(slotId);
        if (card != null)
        {
            // The unit in the world is despawned before the card is dropped, so none is left
            // standing for a slot that is gone.
            BattleService.UnitSpawner.DespawnUnitWithSlotId(slotId);
            cards.Remove(card);
            card.RemoveSelf();
        }
    }

    private void AddUnitCard(BattleSlot slot, bool isMerged, Vector3? spawnPosition)
    {
        if (GameService.BattleSlotScratchVault.IsSlotUnlocked(slot.slotId))
        {
            var unit = GameService.UnitVault.GetUnit(slot.unitId);
            var itemContainer = inventorySlots[slot.slotId].itemContainer.transform;
            var battleCard = Instantiate(unit.battleCardPrefab, itemContainer, false).GetComponent<BattleUnitCard>();
            battleCard.Init(unit, slot.slotId, slot.isSpawned);
            if (isMerged)
            {
                battleCard.PlayMergeAnimation(transform);
            }
            // A new card spawns its unit only when the slot is not already spawned. It spawns at
            // the given position, for example a merge destination, or at the card's default
            // position otherwise.
            if (!slot.isSpawned)
            {
                if (spawnPosition.HasValue) {
                    battleCard.SpawnAtPosition(spawnPosition.GetValueOrDefault());
                }  else {
                    battleCard.SpawnAtDefaultPosition();
                }
            }
            cards.Add(battleCard);
        }
    }

    private void AddChest(BattleSlot slot)
    {
        if (GameService.BattleSlotScratchVault.IsSlotUnlocked(slot.slotId))
        {
            var inventorySlot = inventorySlots[slot.slotId];
            var chestCard = Instantiate(chestCardPrefab, inventorySlot.itemContainer.transform, false).GetComponent<ChestCard>();
            chestCard.Init(slot.slotId, slot.chestType);
            cards.Add(chestCard);
        }
    }

    public InventoryCard GetCardFromSlot(int slotId)
    {
        return cards.Find(c => c.cardSlotId == slotId);
    }

    private void UpdateSlotView(int slotId)
    {
        inventorySlots[slotId].UpdateView();
    }

    public void MergeCards(int slotToMergeFrom, int slotToMergeInto)
    {
        var cardFrom = GetCardFromSlot(slotToMergeFrom) as BattleCard;
        AnalyticsManager.TrackOnboarding(EventName.FIRST_MERGE);
        // Passes the world position of the unit in the target slot, together with the source
        // card's unit id, to the vault merge.
        var destinationPosition = BattleService.UnitSpawner.GetUnitBySlotId(slotToMergeInto).transform.position;
        GameService.BattleSlotScratchVault.MergeUnits(slotToMergeFrom, slotToMergeInto, cardFrom.id, destinationPosition);
    }

    public bool CanBeMerged(int slotToMergeFrom, int slotToMergeInto)
    {
        var firstCard = GetCardFromSlot(slotToMergeFrom);
        var secondCard = GetCardFromSlot(slotToMergeInto);

        return CanBeMerged(firstCard, secondCard);
    }

    /// <summary>
    /// Mergeable only when both slots hold battle cards with the same unit id and the vault has a
    /// unit to merge into; chests and empty slots never merge.
    /// </summary>
    private static bool CanBeMerged(InventoryCard firstCard, InventoryCard secondCard)
    {
        if (
            firstCard != null &&
            secondCard != null &&
            firstCard is BattleCard firstInventoryCard &&
            secondCard is BattleCard secondInventoryCard &&
            firstInventoryCard.id == secondInventoryCard.id)
        {
            var mergeInto = GameService.UnitVault.GetUnitMergeInto(firstInventoryCard.id);
            if (mergeInto != null)
            {
                return true;
            }
        }

        return false;
    }

    public void SwapCards(int firstSlot, int secondSlot)
    {
        var vault = GameService.BattleSlotScratchVault;
        var firstCard = GetCardFromSlot(firstSlot);
        var secondCard = GetCardFromSlot(secondSlot);
        
        // Both slots are cleared before refilling, and each card's content then goes to the other
        // slot.
        vault.ClearSlot(firstSlot);
        vault.ClearSlot(secondSlot);
        AddCardToSlot(secondSlot, firstCard);
        AddCardToSlot(firstSlot, secondCard);
    }

    private static void AddCardToSlot(int slotId, InventoryCard card)
    {
        var vault = GameService.BattleSlotScratchVault;
        // A battle card re-adds its unit, and a chest card re-adds its chest type. An empty slot
        // is removed, and any other card type changes nothing.
        if (card is BattleCard battleCard)
        {
            vault.AddUnitToSlot(battleCard.id, slotId, false);
        }
        else if (card is ChestCard chestCard)
        {
            vault.AddChestToSlot(slotId, chestCard.chestType);
        }
        else if (card == null)
        {
            vault.RemoveItemFromSlot(slotId);
        }
    }
}
