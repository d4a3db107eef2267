/*
 * Serializable reward entry that adds a probability value to the base reward fields; its Apply and
 * result update do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class RandomRewardItemModel : RewardItemModel
{
    public int probability;

    /// <summary>
    /// Copies the probability in addition to the base fields.
    /// </summary>
    public RandomRewardItemModel(RandomRewardItemModel model) : base(model)
    {
        probability = model.probability;
    }

    public override void Apply()
    {
    }

    protected override void UpdateRewardResult()
    {
        return;
    }
}
