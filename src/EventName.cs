/// <summary>
/// Names analytics events: regular ones count up from 0, and one-time first-action ones start at
/// 1000.
/// </summary>
public enum EventName {
    UNIT_UNLOCK,
    KINGDOM_LEVEL_UP,
    BONUS_UPGRADE,
    OPEN_PREMIUM_CHEST,
    USE_TRASH_BIN,
    PREMIUM_CURRENCY_SPENT,
    TIMED_DPS_BOOST,
    AD_END,
    AD_START,
    BOSS_BATTLE,
    FIRST_RUN = 1000,
    FIRST_OPEN_CHEST = 1001,
    FIRST_MERGE = 1002,
    FIRST_BUY_UNIT = 1003,
    FIRST_BOSS_FIGHT = 1004,
    FIRST_AOE_USE = 1005,
    FIRST_DPS_UPGRADE = 1006,
    ONBOARD_UPGRADE_UNIT = 1007,
    FIRST_IAP = 1008,
    /// <summary>
    /// Continues counting from FIRST_IAP, so this is 1009, followed by 1010 and 1011.
    /// </summary>
    REAL_CASH_SPENT,
    IAP_STARTED,
    IAP_FAILED
}
