/// <summary>
/// Damage elements with fixed numbers; NONE is 0, the enum's default value.
/// </summary>
public enum UnitElement {
    NONE = 0,
    MELEE = 1,
    RANGED = 2,
    MAGICAL = 3
}
