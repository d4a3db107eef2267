/*
 * Opens a wait popup from its asset without keeping a reference to it.
 */
using UnityEngine;

public class WaitPopup : Popup
{
    public static void CreateWaitPopup()
    {
        GameObject waitingPopupAsset = GameService.AssetFactory.GetAsset("logic", "Wait Popup");
        GameService.PopupsManager.InstantiatePopup<WaitPopup>(waitingPopupAsset);
    }
}
