/// <summary>
/// Names analytics event parameter fields, numbered implicitly from AMOUNT at 0 to BONUS_TYPE at
/// 21, so inserting a member shifts every later value.
/// </summary>
public enum EventDescriptionField {
    AMOUNT,
    KINGDOM_LEVEL,
    UNIT_MERGE_LEVEL,
    AD_TYPE,
    PREMIUM_CURRENCY_SPEND_PURPOSE,
    AD_WATCH_RESULT,
    BATTLE_RESULT,
    BOSS_LEVEL,
    CONTEXT_OF_OFFER,
    UPGRADE_TIER,
    DPS,
    AD_BOOST,
    CURRENCY,
    TIMESPAN,
    ATTEMPT,
    TOTAL_PREMIUM_CURRENCY,
    PRODUCT_ID,
    REAL_CASH_SPEND_PURPOSE,
    FAIL_REASON,
    LOCAL_CURRENCY_TYPE,
    LOCAL_CURRENCY_COST,
    BONUS_TYPE
}
