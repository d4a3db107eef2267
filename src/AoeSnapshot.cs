/*
 * Serializable save record holding the area-effect timestamp as a string.
 */
using System;

[Serializable]
public class AoeSnapshot
{
    public string aoeTimestamp;

    public AoeSnapshot(string aoeTimestamp)
    {
       this.aoeTimestamp = aoeTimestamp;
    }
}
