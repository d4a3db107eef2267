/*
 * Serializable save record holding the reached permanent bonus tier as one int.
 */
using System;

[Serializable]
public class PermanentBonusesSnapshot
{
    public int permanentBonusTier;

    public PermanentBonusesSnapshot(int permanentBonusTier)
    {
        this.permanentBonusTier = permanentBonusTier;
    }
}
