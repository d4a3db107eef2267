/// <summary>
/// Pseudo-random generator that shifts and XORs its state three times per Next call; ArrayElement
/// picks the list entry at an index drawn by the inherited Range.
/// </summary>
public class XorShift : RandomNumberGenerator
{
    private uint state;

    public XorShift(int seed)
    {
        // A seed of zero leaves the state at zero, so every Next returns zero.
        state = (uint)seed;
    }

    public override uint Next()
    {
        state ^= state << 13;        
        state ^= state >> 17;
        state ^= state << 5;
        return state;
    }

    internal T ArrayElement<T>(System.Collections.Generic.List<T> list)
    {
        return list[this.Range(0, list.Count)];
    }
}
