/*
 * A static front for one XorShift generator shared by all callers; Init must run before any other
 * method.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class ScratchRandom
{
    static XorShift deterministicRandom;
    
    public static void Init()
    {
        // The seed is drawn from 1 up to int.MaxValue - 1, so it is never zero.
        deterministicRandom = new XorShift(Random.Range(1, int.MaxValue));
    }

    public static int Range(int min, int max)
    {
        return deterministicRandom.Range(min, max);
    }
    
    public static float Range(float min, float max)
    {
        return deterministicRandom.Range(min, max);
    }
    
    public static float Value()
    {
        return deterministicRandom.Value();
    }
}
