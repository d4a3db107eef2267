/// <summary>
/// Projectile contract: Init takes the target and damage that the properties also expose.
/// </summary>
public interface IProjectile {
    UnitElement ElementType { get; set; }
    BattleTarget Target { get; set; }
    double Damage { get; set; }
    void Init(BattleTarget target, double damage);
}
