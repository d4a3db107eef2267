/// <summary>
/// Random reward that adds amount premium currency directly; its description result stays as
/// copied.
/// </summary>
public class PremiumCurrencyRewardItem : RandomRewardItemModel
{
    public PremiumCurrencyRewardItem(RandomRewardItemModel model) : base(model)
    {
    }

    public override void Apply()
    {
        GameService.CurrencyManager.Add(Currency.PREMIUM_CURRENCY, amount);
    }

    protected override void UpdateRewardResult()
    {
    }
} 
