/*
 * Shows the exit prompt built from the "Exit Game Popup" asset through the popups manager; its
 * quit handler ends the application.
 */
using UnityEngine;

public class ExitGamePopup : Popup
{
    public static void CreateExitGamePopup()
    {
        GameObject exitGamePopupAsset = GameService.AssetFactory.GetAsset("logic", "Exit Game Popup");
        GameService.PopupsManager.InstantiatePopup<ExitGamePopup>(exitGamePopupAsset);
    }

    public void OnQuitClick()
    {
        Application.Quit();
    }
}
