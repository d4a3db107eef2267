/// <summary>
/// Level reward kinds: coins, a unit or a hero, numbered 0 to 2.
/// </summary>
public enum LevelRewardType {
    COINS,
    UNIT,
    HERO
}
