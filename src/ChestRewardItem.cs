/// <summary>
/// Random reward that adds one legendary chest per unit of amount, so zero or a negative amount
/// adds none.
/// </summary>
public class ChestRewardItem : RandomRewardItemModel
{
    public ChestRewardItem(RandomRewardItemModel model) : base(model)
    {
    }

    public override void Apply()
    {
        for (int _ = 0; _ < amount; _++)
        {
            GameService.BattleChestSpawner.AddChest(ChestType.LEGENDARY);
        }
    }

    /// <summary>
    /// Leaves the description result as copied from the source model.
    /// </summary>
    protected override void UpdateRewardResult()
    {
    }
}
