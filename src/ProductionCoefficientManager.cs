/*
 * Combines multipliers into one coefficient per producer: a global list applies to every producer,
 * and per-producer lists apply to one key each. Subclasses decide the starting value and how
 * values combine. Each add or remove recomputes the affected cached result, so GetMultiplier only
 * joins two cached numbers. Cached values are taken at add or remove time, so a change in a
 * registered multiplier's value shows only after that list changes again.
 */
using System;
using System.Collections.Generic;

public abstract class ProductionCoefficientManager
{
    private double globalCache;
    public Action<object> OnMultiplierChanged { get; set; }

    protected abstract double GetDefaultCacheValue();
    protected abstract double JoinMultipliers(double multiplier,double cacheValue);
    protected abstract double JoinMultipliers(IProductionMultiplier producer,double multiplier);

    private List<IProductionMultiplier> globalMultipliers = new List<IProductionMultiplier>();
    //Key is a producer type
    private Dictionary<object, List<IProductionMultiplier>> localMultipliers = new Dictionary<object, List<IProductionMultiplier>>();

    //Key is a producer type
    private Dictionary<object, double> localCache = new Dictionary<object, double>();

    public ProductionCoefficientManager()
    {
        // Calls the subclass override during construction, so that override must not depend on
        // subclass fields.
        globalCache = GetDefaultCacheValue();
    }

    /// <summary>
    /// Producer keys are objects, so enum keys arrive boxed; boxed enums with equal values compare
    /// equal and share one list and cache entry.
    /// </summary>
    public void AddLocalMultiplier(object producer, IProductionMultiplier multiplier)
    {
        AddProducer(producer);

        AddMultiplierToProducer(producer, multiplier);

        // Fires even when the multiplier was already present; global changes never raise this
        // event.
        if (OnMultiplierChanged != null)
            OnMultiplierChanged(producer);
    }

    public void RemoveLocalMultiplier(object producer, IProductionMultiplier multiplier)
    {
        if(localMultipliers.ContainsKey(producer))
        {
            List<IProductionMultiplier> producerList = localMultipliers[producer];

            if(producerList.Contains(multiplier))
            {
                producerList.Remove(multiplier);
                // The cache entry stays after the list empties and falls back to the default
                // value.
                UpdateLocalCache(producer);
            }

            if (OnMultiplierChanged != null)
                OnMultiplierChanged(producer);
        }
    }

    public void AddGlobalMultiplier(IProductionMultiplier multiplier)
    {
        if (!globalMultipliers.Contains(multiplier))
        {
            globalMultipliers.Add(multiplier);
            UpdateGlobalCache();
        }
    }

    public void RemoveGlobalMultiplier(IProductionMultiplier multiplier)
    {
        if(globalMultipliers.Contains(multiplier))
        {
            globalMultipliers.Remove(multiplier);
            UpdateGlobalCache();

        }
    }


    private void AddProducer(object producer)
    {
        if(!localMultipliers.ContainsKey(producer))
        {
            localMultipliers.Add(producer, new List<IProductionMultiplier>());
        }
    }

    private void AddMultiplierToProducer(object producer, IProductionMultiplier multiplier)
    {
        var multipliers = localMultipliers[producer];

        if (!multipliers.Contains(multiplier))
        {
            multipliers.Add(multiplier);
            UpdateLocalCache(producer);
        }
    }
    
    private void UpdateLocalCache(object producer)
    {
        localCache[producer] = GetLocalMultiplier(producer);
    }

    private void UpdateGlobalCache()
    {
        globalCache = GetGlobalMultiplier();
    }

    public virtual double GetMultiplier(object producer)
    {
        double multiplier = globalCache;

        if (localCache.ContainsKey(producer))
        {
            // Producers that never had a local multiplier get the global value alone.
            multiplier = JoinMultipliers(multiplier, localCache[producer]);
        }

        return multiplier;
    }


    private double GetLocalMultiplier(object producer)
    {
        double multiplier = GetDefaultCacheValue();

        if (localMultipliers.ContainsKey(producer))
        {
            localMultipliers[producer].ForEach(item =>
            {
                multiplier = JoinMultipliers(item, multiplier);
            });
        }

        return multiplier;
    }

    private double GetGlobalMultiplier()
    {
        double multiplier = GetDefaultCacheValue();

        foreach (var item in globalMultipliers)
        {
            multiplier = JoinMultipliers(item, multiplier);
        }

        return multiplier;
    }
}
