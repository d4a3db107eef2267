/*
 * Serializable wrapper holding one int for save data, used for premium currency and experience.
 */
using System;

[Serializable]
public class IntegerSnapshot
{
    public int value;

    public IntegerSnapshot(int value)
    {
        this.value = value;
    }
}
