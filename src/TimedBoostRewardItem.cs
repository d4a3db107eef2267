/// <summary>
/// Random reward that triggers the timed ad boost regardless of amount and keeps the copied
/// description result.
/// </summary>
public class TimedBoostRewardItem : RandomRewardItemModel
{
    public TimedBoostRewardItem(RandomRewardItemModel model) : base(model)
    {
    }

    public override void Apply()
    {
        GameService.DpsBonusController.ApplyTimedAdBoost();
    }
}
