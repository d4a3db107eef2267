/// <summary>
/// Derives floats and integer ranges from a subclass's raw 32-bit output; Value spans 0 to 1, and
/// the integer Range excludes max, so Range(2, 5) gives 2 + Next() % 3.
/// </summary>
public abstract class RandomNumberGenerator
{
    public abstract uint Next();

    public float Value()
    {
        return (float)Next() / 0xFFFFFFFF;
    }

    public int Range(int min, int max)
    {
        if (min == max)
        {
            return min;
        }

        unchecked
        {
            return min + (int)((long)Next() % (max - min));
        }
    }

    public float Range(float min, float max)
    {
        return min + Next() * (max - min) / (float)0xFFFFFFFF;
    }
}
