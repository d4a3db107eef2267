/*
 * Quick-buy button that decides each frame which unit to offer. It prefers the unit at the lowest
 * merge level on the battle slots if that unit can be bought with coins, and otherwise falls back
 * to the minimum chest level. When the chosen id changes, or no buyer is set yet, it fetches a
 * buyer from the battle controller, updates the level label and rebuilds the skeleton preview.
 * Update then sets the button's clickable state and cost text from that buyer.
 */
using TMPro;
using UnityEngine;
using Velravex;
using Spine.Unity;
using UnityEngine.UI;

public class UnitQuickBuy : MonoBehaviour
{
    public TextMeshProUGUI unitLevel;
    public TextMeshProUGUI unitCost;
    public Transform skeletonContainer;
    private UnitBuyer unitBuyer;
    private UIButton button;
    /// <summary>
    /// Counts presses; once it reaches the configured count, the quick-buy tutorial is marked done.
    /// </summary>
    public int numberOfTimesQuickBuyWasUsed;

    private void Awake()
    {
        button = GetComponent<UIButton>
        ();
    }
    void ReinstantiateSkeleton()
    {
        var unitData = GameService.UnitVault.GetUnit(unitBuyer.id);
        skeletonContainer.RemoveAllChildren();
        var skeleton = Instantiate(unitData.battleDragPrefab, skeletonContainer, false).GetComponent<SkeletonGraphic>();
        // A skeleton without an animation state is left unanimated; otherwise "idle_front" loops
        // on track 0.
        skeleton.AnimationState?.SetAnimation(0, "idle_front", true);
        // Turning off the raycast target keeps the preview from catching pointer events meant for
        // the button.
        skeleton.raycastTarget = false;
    }

    void Update()
    {
        // Runs first so that unitBuyer is set before the lines below use it.
        UpdateQuickBuyUnit();

        button.IsClickable = unitBuyer.CanBuyItem();
        unitCost.SetText(unitBuyer.GetVisualCost());
    }

    public bool IsQuickBuyAvailable()
    {
        return unitBuyer.CanBuyItem();
    }
      
    private void UpdateQuickBuyUnit()
    {
        var vault = GameService.UnitVault;
        var oldId = vault.quickBuyUnitId;

        var battlesSlotVault = GameService.BattleSlotScratchVault;

        var mergeLevelOfUnitInSlots = battlesSlotVault.GetLowestMergeLevel();
        var unitInSlots = vault.GetUnitByMergeLevel(mergeLevelOfUnitInSlots).id;

        if (CanBuyWithCoins(unitInSlots))
        {
            vault.SetQuickBuyID(unitInSlots);
        }
        else
        {
            var minChestLevel = GameService.BattleChestSpawner.GetMinChestLevel();
            
            var unitInChests = vault.GetUnitByMergeLevel(minChestLevel).id;

            // Example: with minimum chest level 3 and that unit not buyable with coins, the level
            // 2 unit is offered; at level 0 there is no step down.
            if (minChestLevel > 0 && !CanBuyWithCoins(unitInChests))
                unitInChests = vault.GetUnitByMergeLevel(minChestLevel - 1).id;

            vault.SetQuickBuyID(unitInChests);
        }

        // A null buyer covers the first frame, when the id may already match the stored one.
        if (oldId != vault.quickBuyUnitId || unitBuyer == null)
        {
            unitBuyer = BattleService.BattleController.GetUnitUnitBuyer(vault.quickBuyUnitId);
            RefreshQuickBuyUnit();
        }
    }

    private void RefreshQuickBuyUnit()
    {
        var vault = GameService.UnitVault;

        
        // If no quick-buy id is set, the label uses the first unit in the vault.
        var unitId = vault.quickBuyUnitId == UnitID.NONE? vault.units[0].id : vault.quickBuyUnitId;

        // Merge levels start at 0, so the label shows them from 1.
        unitLevel.SetText((GameService.UnitVault.GetMergeLevel(unitId) + 1).ToString());

        ReinstantiateSkeleton();
    }

    private bool CanBuyWithCoins(UnitID id)
    {
        // Coin purchase needs all of these: a real id, no buying lock, enough coins for the next
        // upgrade cost, and no premium purchase of that unit.
        return id != UnitID.NONE 
        && !GameService.UnitShopPriceManager.IsLockedForBuying(id) 
        && GameService.Vault.Have(GameService.UnitVault.CalculateNextUpgradeCoinCost(id)) 
        && !GameService.UnitShopPriceManager.IsBoughtWithPremium(id);
    }

    public void OnBuyPressed()
    {
        if (!IsQuickBuyAvailable())
            return;

        numberOfTimesQuickBuyWasUsed++;
        if (numberOfTimesQuickBuyWasUsed >= GameService.GameConfig.numberOfTimesToUseQuickTime)
        {
            GameService.GameStats.isQuickBuyTutorialDone = true;
        }

        unitBuyer.Buy();
    }
}
