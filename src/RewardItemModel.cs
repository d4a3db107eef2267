/*
 * Base for reward items: a copy constructor clones the shared item fields from another reward, and
 * GetItemDescription refreshes the subclass result before formatting.
 */
using UnityEngine;

public abstract class RewardItemModel : ItemModel
{
    public RewardType type;

    [HideInInspector]
    protected string rewardResult;

    protected abstract void UpdateRewardResult();


    protected RewardItemModel(RewardItemModel model)
    {

        this.amount = model.amount;
        this.itemBuyCurrency = model.itemBuyCurrency;
        this.itemCost = model.itemCost;
        this.itemSprite = model.itemSprite;
        this.rewardResult = model.rewardResult;
        this.type = model.type;
        this.itemDescriptionTerm = model.itemDescriptionTerm;

    }


    public override string GetItemDescription()
    {
        // Must run before formatting, so {0} gets the amount and {1} the freshly computed result
        // string.
        UpdateRewardResult();

        return string.Format(ItemDescription, amount.ToString(), rewardResult);
    }
}
