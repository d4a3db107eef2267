/// <summary>
/// Opens the permanent bonus shop when clicked; its notification shows whenever the next bonus is
/// affordable.
/// </summary>
public class PermaBonusesExplorationItem : ExplorationItem
{
    public override void OnClicked()
    {
        battleUi.OnPermanentBonusClicked();
    }

    private void Update()
    {
        notification.gameObject.SetActive(GameService.PermanentBonusesManager.CanAffordNextBonus());
    }
}
