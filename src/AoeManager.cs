/*
 * Tracks the area spell's cooldown as an absolute wall-clock time in nextAoeTime. Use spawns the
 * spell and moves that time forward by the cooldown. The remaining-time and availability queries
 * measure against DateTime.Now, so the cooldown keeps running while nothing updates it.
 * TakeSnapshot and ApplySnapshot carry the time as a string.
 */
using System;
using UnityEngine;
using Velravex;

public class AoeManager : MonoBehaviour
{
    public DateTime nextAoeTime;
    public GameObject aoeProjectile;
    public float aoeCooldownReduction;
    
    [LocalizationTerm]
    public string goTerm;

    public string GetAoeRemainingTime()
    {
        double delay = GetSecondsRemaining();

        // A negative remaining time means the cooldown has passed, so the localized goTerm text
        // replaces the countdown.
        if ((float) delay >= 0f)
            return NumberFormatter.FormatTimeSemicolonStyle((float) delay);

        return VelravexLocalization.GetTranslation(goTerm);
    }

    public bool IsAoeAvailable()
    {
        // Exactly zero already counts as available.
        return GetSecondsRemaining() <= 0;
    }
    
    public double GetSecondsRemaining()
    {
        return (nextAoeTime - DateTime.Now).TotalSeconds;
    }
    
    public void ApplySnapshot(AoeSnapshot snapshot)
    {
        // When the snapshot is null or the date comes back null, the spell restarts a full
        // cooldown from now rather than being ready at once.
        nextAoeTime = NumberFormatter.DateFromString(snapshot?.aoeTimestamp) ?? DateTime.Now.AddSeconds(GetAoeCooldown());
    }

    public AoeSnapshot TakeSnapshot()
    {
        return new AoeSnapshot(NumberFormatter.DateToString(nextAoeTime));
    }

    public void Use()
    {
        BattleService.BattleController.SpawnAoeSpell(aoeProjectile);
        nextAoeTime = DateTime.Now.AddSeconds(GetAoeCooldown());
        AnalyticsManager.TrackOnboarding(EventName.FIRST_AOE_USE);
        GameService.GameStats.firstAoeSpellUse = true;
    }

    public int GetAoeCooldown()
    {
        // The configured delay minus the reduction, rounded to whole seconds; for example 60 -
        // 12.6 = 47.4 gives 47.
        return Mathf.RoundToInt(GameService.GameConfig.aoeTimeDelaySeconds - aoeCooldownReduction);
    }

    public bool IsAoeSpellUnlocked()
    {
        return GameService.ExperienceVault.KingdomLevel >= GameService.GameConfig.minAoeSpellMinKingdomLvl;
    }
    
    public float aoeBonusDamage = 1;
}
