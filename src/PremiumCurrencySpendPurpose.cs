/// <summary>
/// Reasons premium currency can be spent: units, a dps boost or a chest upgrade.
/// </summary>
public enum PremiumCurrencySpendPurpose { 
    BUY_UNIT,
    BOOST_DPS,
    PREMIUM_CHEST_UNIT_UPGRADE
}
