/// <summary>
/// Unit attack styles: melee, ranged, or BASE at 2.
/// </summary>
public enum UnitAttackType {
    MELEE,
    RANGED,
    BASE
}
