/*
 * Multiplicative coefficients starting at 1; e.g. global 1.5 with local multipliers 2 and 1.2
 * gives 1.5 × 2.4 = 3.6.
 */
using UnityEngine;


public class ProductionMultipliersManager : ProductionCoefficientManager
{
    protected override double GetDefaultCacheValue()
    {
        return 1.0;
    }

    protected override double JoinMultipliers(double multiplier, double cacheValue)
    {
        return multiplier * cacheValue;
    }

    protected override double JoinMultipliers(IProductionMultiplier producer, double multiplier)
    {
        return multiplier * producer.GetMultiplier();
    }
}
