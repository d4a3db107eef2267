/*
 * Random reward that applies a timed earnings boost of strength amount for a fixed number of
 * seconds and starts coin-rain particles for the same span.
 */
using System;

public class EarningsBoostRewardItem : RandomRewardItemModel
{
    private int earningBoostRewardSecondsToLast;

    public EarningsBoostRewardItem(RandomRewardItemModel model, int earningBoostRewardSecondsToLast) : base(model)
    {
        this.earningBoostRewardSecondsToLast = earningBoostRewardSecondsToLast;
    }

    public override void Apply()
    {
        // Expiry comes from the local clock at apply time; 300 seconds applied at 12:00 expire at
        // 12:05.
        DateTime timeToExpire = DateTime.Now.AddSeconds(earningBoostRewardSecondsToLast);
        GameService.DpsBonusController.ApplyTimedBonus(amount, BonusType.REWARD_ITEM, EffectsBundle.EffectTypes.EarningBoost, 2, timeToExpire);
        BattleService.BattleController.battleUI.StartCoinRainParticles(earningBoostRewardSecondsToLast);
    }

    protected override void UpdateRewardResult()
    {
        // The description's second format value is the duration in seconds.
        rewardResult = earningBoostRewardSecondsToLast.ToString();
    }
}
