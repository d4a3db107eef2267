/*
 * Holds serializable effect descriptions and turns them into live IEffect instances, which it
 * applies and later removes as a group. Apply rebuilds the instances from the models, applies each
 * one (retargeting it when a target is given) and remembers the target. Unapply removes either
 * every instance or only those applicable to the remembered target. The string listings describe
 * the live instances when applied, and throwaway instances built from the models otherwise.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class EffectsBundle
{
    public List<EffectModel> models = new List<EffectModel>();
    public bool IsApplied { get; private set; }
    /// <summary>
    /// NOT_SET (int.MaxValue) means the bundle was applied without a specific target.
    /// </summary>
    private int targetId = NOT_SET;
    private List<IEffect> effects = new List<IEffect>();

    public const int NOT_SET = 2147483647;
    /// <summary>
    /// Maps each effect type to the class CreateEffect instantiates; both current types map to
    /// EffectBattleBonus, and a type missing here makes CreateEffect throw KeyNotFoundException.
    /// </summary>
    public static Dictionary<EffectTypes, Type> effectsDictionary = new Dictionary<EffectTypes, Type>
    {
        { EffectTypes.DpsBonus, typeof(EffectBattleBonus) },
        { EffectTypes.EarningBoost, typeof(EffectBattleBonus) },
    };

    public int GetTargetId()
    {
        return targetId;
    }

    public void AddEffect(EffectModel effectModel)
    {
        if (effectModel != null)
        {
            models.Add(effectModel);
        }
    }

    public void AddEffects(List<EffectModel> effectModels)
    {
        if (effectModels is null || effectModels.Count == 0)
        {
            return;
        }
        models.AddRange(effectModels);
    }

    public List<string> ToStringList()
    {
        List<string> outList = new List<string>();

        if (IsApplied)
        {
            effects.ForEach(effect =>
            {
                outList.Add(effect.ToString());
            });
            return outList;
        }

        models.ForEach(model =>
        {
            outList.Add(CreateEffect(model).ToString());
        });

        return outList;
    }

    public List<string> ToShortStringList(string valueFontSize)
    {
        List<string> outList = new List<string>();

        if (IsApplied)
        {
            effects.ForEach(effect =>
            {
                string shortString = effect.ToShortString(valueFontSize);
                // Effects whose short form is empty are left out of the list.
                if (!shortString.Equals(""))
                {
                    outList.Add(shortString);
                }
            });
            return outList;
        }

        models.ForEach(model =>
        {
            string shortString = CreateEffect(model).ToShortString(valueFontSize);
            if (!shortString.Equals(""))
            {
                outList.Add(shortString);
            }
        });

        return outList;
    }

    public void Init()
    {
        // Cleared before rebuilding, so each call replaces the earlier instances; call Unapply
        // before applying again, because Unapply only reaches the current instances.
        effects.Clear();
        foreach (var model in models)
        {
            IEffect effect = CreateEffect(model);
            effects.Add(effect);
        }
    }

    public void Apply(int targetId = NOT_SET)
    {
        Apply(targetId, (IEffect effect) =>
        {
            ApplyEffectWithTarget(effect, targetId);
        });
    }

    public void Unapply()
    {
        // With no remembered target, every instance is removed regardless of IsApplicableFor.
        if (targetId == NOT_SET)
        {
            Unapply((IEffect effect) =>
            {
                return true;
            });
            return;
        }

        Unapply(targetId);
    }

    public void Unapply(int targetId)
    {
        Unapply((IEffect effect) =>
        {
            return effect.IsApplicableFor(targetId);
        });
    }

    private void Apply(int targetId, Action<IEffect> applyEffect)
    {
        Init();
        effects.ForEach(applyEffect);
        // Stored only after the effects are applied; Unapply later reads it to choose which
        // effects to remove.
        this.targetId = targetId;
        IsApplied = true;
    }

    private void Unapply(Func<IEffect, bool> isApplicableFunc)
    {
        foreach (var effect in effects)
        {
            if (isApplicableFunc(effect))
            {
                effect.Unapply();
            }
        }

        // Reset even for effects the filter skipped, so the bundle counts as unapplied afterwards.
        targetId = NOT_SET;
        IsApplied = false;
    }

    private void ApplyEffectWithTarget(IEffect effect, int targetId)
    {
        // Without a target, the effect keeps the target id from its model; otherwise each matching
        // effect is retargeted before it is applied.
        if (targetId == NOT_SET)
        {
            effect.Apply();
            return;
        }

        if (effect.IsApplicableFor(targetId))
        {
            effect.SetTargetId(targetId);
            effect.Apply();
        }
    }

    private IEffect CreateEffect(EffectModel model)
    {
        // Activator needs a public parameterless constructor on the mapped class.
        IEffect effect = (IEffect)Activator.CreateInstance(effectsDictionary[model.type]);
        effect.SetValue(model.value);
        effect.SetTargetId(model.targetId);
        return effect;
    }

    [Serializable]
    public class EffectModel
    {
        public EffectTypes type;
        public double value;
        public int targetId;

        public EffectModel(EffectTypes effectType, double value = 0.0d, int targetId = 0)
        {
            this.type = effectType;
            this.value = value;
            this.targetId = targetId;
        }
    }

    public enum EffectTypes { DpsBonus, EarningBoost };
}
