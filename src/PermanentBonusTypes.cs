/*
 * Concrete permanent bonuses, one per bonus type. Each writes its configured value into a single
 * field on another service and builds a localized description from that value. Apply sets the
 * field rather than adding to it, so the last tier applied decides the value in effect. Only the
 * DPS bonus also triggers a stat recalculation.
 */
using System;
using UnityEngine;
using Velravex;

public class PermanentChestTimerReductionBonus : PermanentBonus
{
    public PermanentChestTimerReductionBonus(PermanentBonusData data) : base(data)
    {
    }

    public override void Apply()
    {
        GameService.PermanentBonusesManager.chestTimerReduction = data.bonusValue;
    }

    public override string GetDescription()
    {
        return String.Format(VelravexLocalization.GetTranslation(GameService.PermanentBonusesManager.secondsTerm), data.bonusValue);
    }
}

public class PermanentDpsBonus : PermanentBonus
{
    public PermanentDpsBonus(PermanentBonusData data) : base(data)
    {
    }

    public override void Apply()
    {
        GameService.DpsBonusController.permanentDpsBonus = data.bonusValue;
        // Without this recalculation, unit stats would keep the old DPS factor until something
        // else refreshed them.
        GameService.DpsBonusController.ReCalculateDpsBonuses();
    }

    public override string GetDescription()
    {
        return String.Format(VelravexLocalization.GetTranslation(GameService.PermanentBonusesManager.damageTerm), NumberFormatter.FloatToPercent(data.bonusValue));
    }
}

public class PermanentOfflineProductionBonus : PermanentBonus
{
    public PermanentOfflineProductionBonus(PermanentBonusData data) : base(data)
    {
    }

    public override void Apply()
    {
        GameService.PermanentBonusesManager.offlineProductionBonus = data.bonusValue;
    }

    public override string GetDescription()
    {
        // Shows the total offline rate: the bonus plus the base offlineEarningPercent from config.
        return String.Format(VelravexLocalization.GetTranslation(GameService.PermanentBonusesManager.damageTerm), NumberFormatter.FloatToPercent(data.bonusValue + GameService.GameConfig.offlineEarningPercent));
    }
}

public class PermanentSpellDamageBonus : PermanentBonus
{
    public PermanentSpellDamageBonus(PermanentBonusData data) : base(data)
    {
    }

    public override void Apply()
    {
        GameService.AoeManager.aoeBonusDamage = data.bonusValue;
    }

    public override string GetDescription()
    {
        return String.Format(VelravexLocalization.GetTranslation(GameService.PermanentBonusesManager.damageTerm), NumberFormatter.FloatToPercent(data.bonusValue));
    }
}

public class PermanentUnitCostReductionBonus : PermanentBonus
{
    public PermanentUnitCostReductionBonus(PermanentBonusData data) : base(data)
    {
    }

    public override void Apply()
    {
        GameService.UnitVault.unitCostReductionMultiplier = data.bonusValue;
    }

    public override string GetDescription()
    {
        // Shown as the change from 1, e.g. a multiplier of 0.8 is described as -0.2 passed through
        // FloatToPercent.
        return String.Format(VelravexLocalization.GetTranslation(GameService.PermanentBonusesManager.costTerm), NumberFormatter.FloatToPercent(data.bonusValue - 1));
    }
}

public class SpellCooldownReductionBonus : PermanentBonus
{
    public SpellCooldownReductionBonus(PermanentBonusData data) : base(data)
    {
    }

    public override void Apply()
    {
        GameService.AoeManager.aoeCooldownReduction = data.bonusValue;
    }

    public override string GetDescription()
    {
        // Inserts the raw value into the seconds term without percent formatting, as the chest
        // timer bonus does.
        return String.Format(VelravexLocalization.GetTranslation(GameService.PermanentBonusesManager.secondsTerm), data.bonusValue);
    }
}
