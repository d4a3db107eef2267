/// <summary>
/// Battle target that keeps every default of BattleTarget and adds nothing.
/// </summary>
public class SpellTarget : BattleTarget
{
}
