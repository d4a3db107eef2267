/// <summary>
/// Spell contract: a read-only mana cost and a cast action.
/// </summary>
public interface ISpell {
    float ManaCost { get; }
    void Cast();
}
