/*
 * A popup that lists the current bonus periods, loading its prefab by asset name and rebuilding
 * the label text from the bonus manager every half second.
 */
using QuickEngine.Extensions;
using TMPro;
using UnityEngine;

public class BonusPeriodsPopup : Popup
{
    public TextMeshProUGUI bonusLabel;

    public static void InstantiatePopup()
    {
        GameObject assetPrefab = GameService.AssetFactory.GetAsset("logic", "Bonus Periods Popup");
        GameService.PopupsManager.InstantiatePopup<BonusPeriodsPopup>(assetPrefab);
    }

    /// <summary>
    /// Starting the timer at the interval makes the very first Update refresh the label instead of
    /// waiting half a second.
    /// </summary>
    private float updateTime = REDRAW_CHECK_TIME;
    private const float REDRAW_CHECK_TIME = 0.5f;

    private void Update()
    {
        updateTime += Time.deltaTime;
        if (updateTime >= REDRAW_CHECK_TIME)
        {
            updateTime = 0;
            var bonusesDescription = GameService.BonusPeriodsManager.GetAllBonusPeriodsString();
            // A null or empty description falls back to a placeholder sentence, so the label never
            // ends up empty.
            if(bonusesDescription.IsNullOrEmpty())
                bonusesDescription = "No bonuses.";
            bonusLabel.text = bonusesDescription;
        }
    }
}
