/*
 * Credits currency earned while the game was closed, starting from a timestamp given by the
 * caller. The offline time is capped and split into DPS-bonus periods. Each period contributes the
 * current unit DPS times its overlapping seconds times its bonus. The sum is scaled by the offline
 * earning percent plus permanent bonuses, rounded up and added to the vault, and a popup with the
 * amount may follow two seconds later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ProductionController : MonoBehaviour
{
    private float offlineDuration;

    public void HandleOfflineProduction(DateTime offlineStartTimeStamp)
    {
        CalculateProduction(offlineStartTimeStamp);
    }

    private void CalculateProduction(DateTime offlineStartTimeStamp, bool canShowDoublePopup = true)
    {
        offlineDuration = (float) (DateTime.Now - offlineStartTimeStamp).TotalSeconds;
        // Caps the counted time at the configured maximum; shorter absences keep their real
        // length.
        offlineDuration = Mathf.Min(offlineDuration, GameService.GameConfig.maxOfflineTime);

        List<BonusPeriod> periods =
            GameService.BonusPeriodsManager.GetBonusPeriodList(EffectsBundle.EffectTypes.DpsBonus,
                offlineDuration);

        double offlineProduction = 0;
        periods.ForEach(p => offlineProduction += CalculateOfflineProduction(p, offlineStartTimeStamp));

        offlineProduction *= (GameService.GameConfig.offlineEarningPercent +
                              GameService.PermanentBonusesManager.offlineProductionBonus);
        // Rounding up makes any positive fraction pay at least one unit; a total of zero or less
        // returns with no vault change and no popup.
        offlineProduction = Math.Ceiling(offlineProduction);

        if (offlineProduction <= 0)
        {
            return;
        }

        GameService.Vault.Add(offlineProduction);

        if (canShowDoublePopup && offlineDuration >= GameService.GameConfig.minOfflineProductionTime)
        {
            StartCoroutine(ShowDoubleOfflineProductionPopup(offlineProduction));
        }
    }

    private double CalculateOfflineProduction(BonusPeriod period, DateTime offlineStartTimeStamp)
    {
        double production = 0;
        production += GetUnitsOfflineProduction(period, offlineStartTimeStamp,
            GameService.BattleSlotScratchVault.GetUnitsDps());
        return production;
    }

    private double GetUnitsOfflineProduction(BonusPeriod period, DateTime productionStart, double dps)
    {
        DateTime productionEnd = period.End;
        DateTime now = DateTime.Now;
        if (period.End > now)
        {
            productionEnd = now;
        }

        if (productionEnd <= productionStart)
        { 
            return 0;
        }

        var productionSeconds = (float) (productionEnd - productionStart).TotalSeconds;

        // A period that began after the player left counts only from its own start.
        if (period.Start > productionStart)
        {
            productionSeconds = (float) (productionEnd - period.Start).TotalSeconds;
        }

        // Example: offline from t=0, now t=3600, period from t=1800 to t=5400 with bonus 2 and DPS
        // 5; the end clamps to 3600 and the start moves to 1800, giving 5 × 1800 × 2 = 18000.
        return dps * productionSeconds * period.bonus;
    }

    private IEnumerator ShowDoubleOfflineProductionPopup(double production)
    {
        yield return new WaitForSeconds(2);

        GameObject popupAsset =
            GameService.AssetFactory.GetAsset("logic", "Offline Production Popup");
        GameService.PopupsManager.InstantiatePopup<OfflineProductionPopup>(popupAsset)
            .Init(production);
    }
}
