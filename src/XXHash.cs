/*
 * xxHash32 over a run of ints, each taken as its four little-endian bytes, from a fixed seed.
 */
public class XXHash
{
    private const uint PRIME32_1 = 2654435761U;
    private const uint PRIME32_2 = 2246822519U;
    private const uint PRIME32_3 = 3266489917U;
    private const uint PRIME32_4 = 668265263U;
    private const uint PRIME32_5 = 374761393U;

    private readonly uint seed;

    public XXHash(int seed)
    {
        // The seed is reinterpreted as unsigned, so -1 becomes 4294967295.
        this.seed = (uint) seed;
    }

    public uint GetHash(params int[] buf)
    {
        int index = 0;
        uint h32;
        // Four or more ints go through four lanes. With six ints, the first four feed v1 to v4
        // once and the last two go to the tail loop.
        if (buf.Length >= 4)
        {
            // uint arithmetic here wraps on overflow in C#'s default unchecked context, and the
            // hash depends on that wrapping.
            uint v1 = seed + PRIME32_1 + PRIME32_2;
            uint v2 = seed + PRIME32_2;
            uint v3 = seed;
            uint v4 = seed - PRIME32_1;
            // Only whole groups of four are taken, so index stops at the largest multiple of four.
            while (index <= buf.Length - 4)
            {
                v1 = Round(v1, (uint) buf[index++]);
                v2 = Round(v2, (uint) buf[index++]);
                v3 = Round(v3, (uint) buf[index++]);
                v4 = Round(v4, (uint) buf[index++]);
            }
            h32 = RotateLeft(v1, 1) + RotateLeft(v2, 7) + RotateLeft(v3, 12) + RotateLeft(v4, 18);
        }
        else
        {
            h32 = seed + PRIME32_5;
        }

        // The byte count is mixed in at four bytes per int, so six ints add 24.
        h32 += (uint) buf.Length * 4;
        while (index < buf.Length)
        {
            h32 += (uint) buf[index++] * PRIME32_3;
            h32 = RotateLeft(h32, 17) * PRIME32_4;
        }

        // These final shifts and multiplies spread every input bit across the whole result.
        h32 ^= h32 >> 15;
        h32 *= PRIME32_2;
        h32 ^= h32 >> 13;
        h32 *= PRIME32_3;
        h32 ^= h32 >> 16;
        return h32;
    }

    private static uint Round(uint acc, uint input)
    {
        return RotateLeft(acc + input * PRIME32_2, 13) * PRIME32_1;
    }

    private static uint RotateLeft(uint value, int count)
    {
        // The counts passed here are all between 1 and 18.
        return (value << count) | (value >> (32 - count));
    }
}
