/*
 * Serializable wrapper holding one double for save data, such as the vault amount.
 */
using System;

[Serializable]
public class DoubleSnapshot
{
    public double value;

    public DoubleSnapshot(double value)
    {
        this.value = value;
    }
}
