/// <summary>
/// A missile projectile that adds no behaviour to MissileProjectile.
/// </summary>
public class SlowdownProjectile : MissileProjectile
{
}
