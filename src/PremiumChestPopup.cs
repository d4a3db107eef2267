/*
 * Offers a choice for one battle slot: claim the base unit for free, or get a stronger unit by
 * paying gems or watching an ad. Init must run first, since it fixes both unit ids and the slot
 * that every button handler writes to. Each successful choice clears the slot, puts the chosen
 * unit in it, reports to analytics and closes the popup. Whether the gems button or the ad button
 * shows depends on the ads cooldown at Init time.
 */
using Telnoza.Game.SDK;
using TMPro;
using UnityEngine;
using Spine.Unity;

public class PremiumChestPopup : Popup
{
    public TextMeshProUGUI unitLevelText;
    public TextMeshProUGUI premiumUnitLevelText;
    public TextMeshProUGUI unitNameText;
    public TextMeshProUGUI premiumUnitNameText;
    public TextMeshProUGUI gemsUnitCostText;
    public Transform unitSpineContainer;
    public Transform premiumUnitSpineContainer;
    [Velravex.LocalizationTerm]
    public string buyForNTerm;
    
    public UIButton premiumButton;
    public UIButton adButton;

    private UnitID unitID;
    private UnitID premiumUnitID;
    private int slotId;
    
    public void Init(int unitIndex,int slotId)
    {
        UnitVault uv = GameService.UnitVault;
        unitID = uv.GetUnitByMergeLevel(unitIndex).id;
        // The premium unit sits a configured number of merge levels above the base one, capped at
        // the highest unlocked level: base 3, bonus 2 and highest unlocked 4 give 4.
        int premiumIndex = unitIndex + GameService.GameConfig.premiumChestAdUnitLevelBonus;
        premiumIndex = Mathf.Min(premiumIndex, GameService.BattleSlotScratchVault.HighestUnlockedLevel);
        premiumUnitID = uv.GetUnitByMergeLevel(premiumIndex).id;
        this.slotId = slotId;

        var premiumAdActive = GameService.LimitsTimer.IsAdsCooldownActive();
        
        // While ads are on cooldown only the gems offer is shown; otherwise only the ad offer is
        // shown.
        premiumButton.gameObject.SetActive(premiumAdActive);
        adButton.gameObject.SetActive(!premiumAdActive);
        
        SetupTexts(unitIndex, premiumIndex);
        InstantiateSpines();
    }

    private void SetupTexts(int unitIndex, int premiumUnitIndex)
    {
        UnitVault uv = GameService.UnitVault;
        unitNameText.SetText(uv.GetUnitByMergeLevel(unitIndex).Name);
        premiumUnitNameText.SetText(uv.GetUnitByMergeLevel(premiumUnitIndex).Name);
        
        // Merge levels are zero-based, so they are shown plus one.
        premiumUnitLevelText.text = (premiumUnitIndex + 1).ToString();
        unitLevelText.text = (unitIndex + 1).ToString();
        // The localized term is a format string whose first placeholder receives the gems cost.
        gemsUnitCostText.SetText(string.Format(Velravex.VelravexLocalization.GetTranslation(buyForNTerm), GetGemsCost()));
    }


    public void OnClaimClicked()
    {
        // The slot is cleared before the unit is added, so the chosen unit replaces whatever was
        // in it.
        GameService.BattleSlotScratchVault.ClearSlot(slotId);
        GameService.BattleSlotScratchVault.AddUnitToSlot(unitID, slotId, false);
        AnalyticsManager.TrackEvent(EventName.OPEN_PREMIUM_CHEST,new EventDescription(EventDescriptionField.AD_BOOST,false.ToString()));
        OnCloseClick();
    }

    public void OnGemsBuyClicked()
    {
        var cost = GetGemsCost();
        // Gems are deducted and the premium unit placed only when the balance covers the cost;
        // otherwise a warning shows and the popup stays open.
        if (GameService.PremiumCurrencyVault.Have(cost))
        {
            GameService.PremiumCurrencyVault.Add(-cost);
            GameService.BattleSlotScratchVault.ClearSlot(slotId);
            GameService.BattleSlotScratchVault.AddUnitToSlot(premiumUnitID, slotId, false);
            AnalyticsManager.TrackPremiumCurrencySpend(cost, PremiumCurrencySpendPurpose.PREMIUM_CHEST_UNIT_UPGRADE);
            OnCloseClick();
        }
        else
        {
            InfoText.Show(GameService.GameConfig.translations.NotEnoughGemsText, InfoTextType.NEGATIVE);
        }
    }

    private int GetGemsCost()
    {
        // Half of the premium unit's next upgrade cost, rounded down by integer division: 45
        // becomes 22.
        return GameService.UnitVault.CalculateNextUpgradePremiumCost(premiumUnitID) / 2 ;
    }
    
    public void OnWatchAdClicked()
    {
        
        // Rechecks the cooldown at click time, so the click does nothing if a cooldown began after
        // Init.
        if (!GameService.LimitsTimer.IsAdsCooldownActive())
        {
            GameService.AdsManager.ShowAd(OnSuccess, OnFailure, AdPurpose.PREMIUM_CRATE);
        }
    }
    
    private void OnFailure()
    {
        InfoText.Show(GameService.GameConfig.translations.AdShowErrorText, InfoTextType.NEGATIVE);
    }

    private void OnSuccess()
    {
        GameService.BattleSlotScratchVault.ClearSlot(slotId);
        GameService.BattleSlotScratchVault.AddUnitToSlot(premiumUnitID, slotId, false);
        // Only the ad path counts toward the premium chest ad counter.
        GameService.LimitsTimer.premiumChestAdsCounter++;
        AnalyticsManager.TrackEvent(EventName.OPEN_PREMIUM_CHEST,new EventDescription(EventDescriptionField.AD_BOOST,true.ToString()));
        OnCloseClick();
    }

    private void InstantiateSpines()
    {
        //Idle unit
        Unit unit = GameService.UnitVault.GetUnit(unitID);
        // Old previews are removed first so reopening the popup does not stack spines.
        unitSpineContainer.RemoveAllChildren();
        var battleUnitIdleFront = Instantiate(unit.battleDragPrefab, unitSpineContainer);
        var idleFrontSpine = battleUnitIdleFront.GetComponent<SkeletonGraphic>();
        idleFrontSpine.AnimationState.SetAnimation(0, "idle_front", true);
        // Keeps the preview out of UI raycasts so it does not intercept clicks.
        idleFrontSpine.raycastTarget = false;

        //Premium unit 
        Unit premiumUnit = GameService.UnitVault.GetUnit(premiumUnitID);
        premiumUnitSpineContainer.RemoveAllChildren();
        var premiumBattlePersonIdleFront = Instantiate(premiumUnit.battleDragPrefab, premiumUnitSpineContainer);
        var premiumBattlePersonIdleFrontSpine = premiumBattlePersonIdleFront.GetComponent<SkeletonGraphic>();
        premiumBattlePersonIdleFrontSpine.AnimationState.SetAnimation(0, "idle_front", true);
        premiumBattlePersonIdleFrontSpine.raycastTarget = false;
    }
}
