/// <summary>
/// Unit environments: ground, air or ALL, implicitly numbered 0 to 2.
/// </summary>
public enum UnitEnvironment {
    GROUND,
    AIR,
    ALL
}
