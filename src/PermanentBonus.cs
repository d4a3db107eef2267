/*
 * Base for permanent bonuses: keeps the configured data and checks affordability by parsing its
 * cost string against its buy currency.
 */
using System;


[Serializable]
public abstract class PermanentBonus : IPermanentBonus
{
    public PermanentBonusData data;

    protected PermanentBonus(PermanentBonusData data)
    {
        this.data = data;
    }

    public abstract void Apply();
    public abstract string GetDescription();

    public bool CanAfford()
    {
        return GameService.CurrencyManager.CanAfford(data.buyCurrency, NumberFormatter.Parse(data.cost));
    }
}
