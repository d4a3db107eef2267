/*
 * A currency counter bound to the premium vault; its add button is hidden while the last unlocked
 * land is still LAND_1.
 */
using Velravex;

public class PremiumCurrencyCounter : CurrencyCounter
{
    public UnityEngine.GameObject addButton;

    protected override void Start()
    {
        if(addButton != null)
        {
            addButton.SetActive(GameService.LandsManager.lastUnlockedLand != Land.LAND_1);
        }
        base.Start();
    }

    protected override BasicVault GetVault()
    {
        return GameService.PremiumCurrencyVault;
    }
}
