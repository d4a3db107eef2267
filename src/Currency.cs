/// <summary>
/// Lists the currency kinds; NONE is fixed at 1000, far past the others.
/// </summary>
public enum Currency {
    PREMIUM_CURRENCY,
    COINS,
    REAL_CASH,
    XP,
    AD,
    NONE = 1000
}
