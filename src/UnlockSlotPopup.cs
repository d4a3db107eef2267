/*
 * Lets the player unlock a battle slot with gems; the creator sets clickedSlotId on the returned
 * popup before the gems button is pressed.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UnlockSlotPopup : Popup
{
    public TextMeshProUGUI gemsCostText;
    public int clickedSlotId;

    public static UnlockSlotPopup CreateUnlockSlotPopup()
    {
        GameObject unlockSlotPopupAsset = GameService.AssetFactory.GetAsset("logic", "Unlock Slot Popup");
        return GameService.PopupsManager.InstantiatePopup<UnlockSlotPopup>(unlockSlotPopupAsset);
    }

    protected override void Start()
    {
        base.Start();

        // The cost is computed here and again at click time, so the label shows the price as it
        // was when the popup opened.
        gemsCostText.SetText(GameService.BattleSlotScratchVault.CalculatePremiumSlotCost().ToString());
    }

    public void OnGemsClick()
    {
        BattleSlotVault battleSlotVault = GameService.BattleSlotScratchVault;

        // Without enough gems, only a warning shows and the popup stays open.
        if (GameService.PremiumCurrencyVault.Have(battleSlotVault.CalculatePremiumSlotCost()))
        {
            GameService.PremiumCurrencyVault.Add(-battleSlotVault.CalculatePremiumSlotCost());
            battleSlotVault.UnlockGemsSlots(clickedSlotId);
            OnCloseClick();
        }
        else
        {
            InfoText.Show(GameService.GameConfig.translations.NotEnoughGemsText, InfoTextType.NEGATIVE);
        }
    }
}
