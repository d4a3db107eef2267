using UnityEngine;

/// <summary>
/// Permanent bonus kinds, explicitly numbered from 0 to 5.
/// </summary>
public enum PermanentBonusType {
    DPS_BONUS = 0,
    SPELL_COOLDOWN_REDUCTION = 1,
    SPELL_DAMAGE = 2,
    UNIT_COST = 3,
    OFFLINE_PRODUCTION = 4,
    CHEST_TIMER_REDUCTION = 5
}
