/// <summary>
/// Further reasons premium currency can be spent, implicitly numbered 0 to 2.
/// </summary>
public enum PremiumSpendPurpose {
    BUILDING_TIMER_SHORTEN, SCRATCH_NEXT_LEVEL_ENTER, SHOP_ITEMS_RESET
}
