/*
 * Coin reward worth amount minutes of the units' current damage per second, used both for the
 * deposit and for the formatted description.
 */
using System;

public class CoinsRewardItem : RandomRewardItemModel
{
    public CoinsRewardItem(RandomRewardItemModel model) : base(model)
    {
    }

    public override void Apply()
    {
        GameService.Vault.Add(GetCoinRewardAmount());
    }

    protected override void UpdateRewardResult()
    {
        rewardResult = NumberFormatter.FormatNumber(GetCoinRewardAmount(), true);
    }

    private double GetCoinRewardAmount()
    {
        // For example, 50 DPS and amount 3 give 50 × 3 × 60 = 9000 coins.
        return GameService.BattleSlotScratchVault.GetUnitsDps() * amount * TimeSpan.FromMinutes(1).TotalSeconds;
    }
}
