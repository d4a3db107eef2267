/*
 * Effect that, while applied, registers itself as a local multiplier for one BonusTarget in the
 * battle bonuses manager, contributing boost times its set value.
 */
using System;
public class EffectBattleBonus : IEffect, IProductionMultiplier
{
    protected double multiplier;
    protected BonusTarget targetId;
    protected double boost = 1;

    public void Apply()
    {
        GameService.BattleBonusesManager.AddLocalMultiplier(targetId, this);
    }

    public void Unapply()
    {
        GameService.BattleBonusesManager.RemoveLocalMultiplier(targetId, this);
    }

    //Implmentanion of the IProductionMultiplier interface
    public double GetMultiplier()
    {
        return boost * multiplier;
    }

    public void SetValue(double value)
    {
        multiplier = value;
    }

    public void SetTargetId(int targetId)
    {
        this.targetId = (BonusTarget)targetId;
    }

    public static string[] GetTargetIdNames()
    {
        return Enum.GetNames(typeof(BonusTarget));
    }

    public bool IsApplicableFor(int targetId)
    {
        // Accepts every target id, so EffectsBundle retargets it to whatever id it is applied
        // with.
        return true;
    }

    public string ToShortString(string valueFontSize)
    {
        return targetId.ToString();
    }
}
