/// <summary>
/// Reward kinds, implicitly numbered from GEMS at 0 to TIMED_DPS_BOOST at 4.
/// </summary>
public enum RewardType {
    GEMS, PREMIUM_CHESTS, FAST_FORWARD, PRODUCTION_MULTIPLIED, TIMED_DPS_BOOST
}
