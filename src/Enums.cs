/// <summary>
/// Every enum here numbers its members from zero in declared order, except ChestType.NONE, so
/// reordering or inserting members changes their integer values.
/// </summary>
public enum AdPurpose { 
    OFFLINE_PRODUCTION_DOUBLE,
    BOOST_DPS,
    PREMIUM_CRATE,
    QTE_GEMS,
    QTE_CHESTS,
    QTE_FAST_FORWARD,
    QTE_DPS_MULTIPLIER,
    ROLL_FORTUNE_WHEEL,
    BOSS_DOUBLE_COINS,
    SHOP
};
public enum BattleFrontLine { 
    LEFT, 
    CENTER,
    RIGHT
};
public enum BattleParticle
{
    HEAL,
    HERO_DAMAGE,
    HERO_LIGHTING
};

public enum BattleType
{
    COMMON,
    CHAMPION,
    BOSS,
    CHALLENGE
};
public enum BonusTarget { NONE, DPS, EARNINGS};
public enum BonusType { SHOP, AD, REWARD_ITEM}

public enum ButtonAnimation
{
    /// <summary>
    /// Count equals 3, the number of styles before it, only while it stays last.
    /// </summary>
    Scale, SwapImage, ScaleAndSwapImage, Count
}

public enum ChestType
{
    COMMON,
    LEGENDARY,
    /// <summary>
    /// The explicit 10000 keeps NONE apart from COMMON, which is 0 and so the default value.
    /// </summary>
    NONE = 10000
}
