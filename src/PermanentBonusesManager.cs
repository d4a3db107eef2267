/*
 * Runs a single ladder of permanent bonus tiers built from config in order. Buying advances the
 * tier by one, applies the bought bonus, charges the cost of the tier reached and reports
 * analytics. The only saved state is the tier index; restoring it re-applies every tier from the
 * first up to it in order, so later tiers overwrite fields set by earlier ones of the same kind.
 * Localization terms set on the component supply titles and description formats for the bonus
 * classes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Velravex;


public class PermanentBonusesManager : MonoBehaviour
{

    /// <summary>
    /// -1 means no tier has been bought; because it indexes bonuses, it stays between -1 and
    /// bonuses.Count - 1.
    /// </summary>
    private int currentBonusTier = -1;
    public List<PermanentBonus> bonuses = new List<PermanentBonus>();

    public float offlineProductionBonus = 0;
    public float chestTimerReduction = 0;

    public Action OnPermaBonusApplied;

    [LocalizationTerm] public string dpsBonusTerm;
    [LocalizationTerm] public string spellCooldownTerm;
    [LocalizationTerm] public string spellDamageTerm;
    [LocalizationTerm] public string unitCostTerm;
    [LocalizationTerm] public string offlineProductionTerm;
    [LocalizationTerm] public string chestTimerTerm;
    [LocalizationTerm] public string damageTerm;
    [LocalizationTerm] public string secondsTerm;
    [LocalizationTerm] public string costTerm;

    public PermanentBonusesSnapshot TakeSnapshot()
    {
        return new PermanentBonusesSnapshot(currentBonusTier);
    }

    public void ApplySnapshot(PermanentBonusesSnapshot snapshot)
    {
        if (snapshot == null) return;
        currentBonusTier = snapshot.permanentBonusTier;
        // Indexes bonuses, which Start fills, so Start must have built the list before a snapshot
        // is applied.
        for (int i = 0; i <= currentBonusTier; i++)
        {
            bonuses[i].Apply();
        }
    }

    void Start()
    {
        var bonusData = GameService.GameConfig.permanentBonuses;
        for (int i = 0; i < bonusData.Count; i++)
        {
            // One bonus object per config entry, kept in config order so the list index equals the
            // tier.
            var bonus = GameService.PermanentBonusesManager.CreateBonusByType(bonusData[i]);
            bonuses.Add(bonus);
        }
    }

    public void BuyPermanentBonus(PermanentBonus bonusBought)
    {
        if (bonusBought.CanAfford())
        {
            AddNextTier(bonusBought);
            // Charged after AddNextTier, so the cost read is that of the tier just reached; e.g.
            // from tier -1 the player pays tier 0's cost.
            GameService.CurrencyManager.Add(bonusBought.data.buyCurrency, -GetPermanentTierBonusCost(currentBonusTier));
            AnalyticsManager.TrackOnboarding(EventName.FIRST_DPS_UPGRADE);
        }
        else
        {
            InfoText.Show(GameService.GameConfig.translations.NotEnoughCoinsOrGemsText, InfoTextType.NEGATIVE);
        }
    }

    private void AddNextTier(IPermanentBonus bonus)
    {
        currentBonusTier++;
        // Clamped so that buying past the last tier leaves the index on the last tier.
        currentBonusTier = Mathf.Min(currentBonusTier, GameService.GameConfig.permanentBonuses.Count - 1);
        bonus.Apply();
        OnPermaBonusApplied?.Invoke();
        AnalyticsManager.TrackEvent(EventName.BONUS_UPGRADE, new List<EventDescription>()
        {
            new EventDescription(EventDescriptionField.BONUS_TYPE, bonuses[currentBonusTier].data.type.ToString()),
            new EventDescription(EventDescriptionField.UPGRADE_TIER, currentBonusTier.ToString()),
            new EventDescription(EventDescriptionField.DPS, BattleService.UnitSpawner.GetSpawnedUnitsDps().ToString())
        });
    }

    public bool CanAffordNextBonus()
    {
        // False when no next tier exists; in that case the next tier's CanAfford is never checked.
        return bonuses.Count > currentBonusTier + 1 && bonuses[currentBonusTier + 1].CanAfford();
    }

    public double GetPermanentTierBonusCost(int tier)
    {
        if (GameService.GameConfig.permanentBonuses.Count > tier)
        {
            return NumberFormatter.Parse(bonuses[tier].data.cost);
        }

        // Tiers past the configured list cost 1.
        return 1;
    }

    public string GetTitle(PermanentBonusData data)
    {
        switch (data.type)
        {
            case PermanentBonusType.DPS_BONUS:
                return VelravexLocalization.GetTranslation(dpsBonusTerm);
            case PermanentBonusType.SPELL_COOLDOWN_REDUCTION:
                return VelravexLocalization.GetTranslation(spellCooldownTerm);
            case PermanentBonusType.SPELL_DAMAGE:
                return VelravexLocalization.GetTranslation(spellDamageTerm);
            case PermanentBonusType.UNIT_COST:
                return VelravexLocalization.GetTranslation(unitCostTerm);
            case PermanentBonusType.OFFLINE_PRODUCTION:
                return VelravexLocalization.GetTranslation(offlineProductionTerm);
            case PermanentBonusType.CHEST_TIMER_REDUCTION:
                return VelravexLocalization.GetTranslation(chestTimerTerm);
            default:
                throw new Exception("Bonus of type: " + data.type.ToString() + " doesn't exist");
        }
    }

    public PermanentBonus CreateBonusByType(PermanentBonusData data)
    {
        switch (data.type)
        {
            case PermanentBonusType.DPS_BONUS:
                return new PermanentDpsBonus(data);
            case PermanentBonusType.SPELL_COOLDOWN_REDUCTION:
                return new SpellCooldownReductionBonus(data);
            case PermanentBonusType.SPELL_DAMAGE:
                return new PermanentSpellDamageBonus(data);
            case PermanentBonusType.UNIT_COST:
                return new PermanentUnitCostReductionBonus(data);
            case PermanentBonusType.OFFLINE_PRODUCTION:
                return new PermanentOfflineProductionBonus(data);
            case PermanentBonusType.CHEST_TIMER_REDUCTION:
                return new PermanentChestTimerReductionBonus(data);
            default:
                // Types without a class here throw, which stops Start from building the rest of
                // the list.
                throw new Exception("Bonus of type: " + data.type.ToString() + " doesn't exist");
        }
    }

    public int GetCurrentBonusTier()
    {
        return currentBonusTier;
    }
}
