/// <summary>
/// Unit armour classes; BASE is 2, coming after LIGHT and HEAVY.
/// </summary>
public enum UnitArmourType {
    LIGHT,
    HEAVY,
    BASE
}
