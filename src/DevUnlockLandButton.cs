/*
 * Unlocks and resets lands up to a chosen one, then shows the next land unlock.
 */
using UnityEngine;

public class DevUnlockLandButton : MonoBehaviour
{
    public Land unlockLand;

    public void OnClick()
    {
        // Enum order decides how many lands are processed: for lands A, B, C with unlockLand B,
        // UnlockLand runs twice. NONE and LAND_TUTORIAL are skipped.
        foreach (Land land in System.Enum.GetValues(typeof(Land)))
        {
            if (land == Land.NONE || land == Land.LAND_TUTORIAL)
                continue;

            GameService.LandsManager.UnlockLand();
            GameService.LandsManager.ResetLandProgress(land);
            if (land == unlockLand)
                break;
        }

        GameService.LandsManager.ShowNextLandUnlock();
    }
}
