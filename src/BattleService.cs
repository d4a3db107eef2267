/// <summary>
/// Static registry of the battle spawner and controller, set by BattleBootstrap.
/// </summary>
public static class BattleService {
    public static BattleUnitSpawner UnitSpawner { get; set; }
    public static BattleController BattleController { get; set; }
}
