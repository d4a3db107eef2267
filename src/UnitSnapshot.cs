/*
 * Serializable capture of the unit roster for saving: for each unit, its id as text, level and
 * bought amount, plus the quick-buy unit id.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public class UnitSnapshot
{
    public UnitWithAmount[] unitAmounts;
    public UnitID quickBuyUnitId;

    public UnitSnapshot(List<Unit> units, UnitID quickBuyUnitId)
    {
        this.quickBuyUnitId = quickBuyUnitId;
        // Entries keep the order of the given list.
        unitAmounts = units.Select(unit => new UnitWithAmount(unit)).ToArray();
    }

    [Serializable]
    public class UnitWithAmount
    {
        public string unitId;
        public int level;
        public int boughtNumber;

        public UnitWithAmount(Unit unit)
        {
            // The id is stored as the text form of the UnitID value.
            unitId = unit.id.ToString();
            level = unit.level;
            boughtNumber = unit.boughtAmount;
        }
    }
}
