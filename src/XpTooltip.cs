using TMPro;
using UnityEngine;

/// <summary>
/// Tooltip that, on show, fills in the current kingdom level and the XP progress toward the next
/// level.
/// </summary>
public class XpTooltip : Tooltip
{
    public TextMeshProUGUI xpText;
    public TextMeshProUGUI kingdomLevelText;

    public override void Show()
    {
        // The texts below are refreshed even when base.Show skipped the animation.
        base.Show();

        var xpVault = GameService.ExperienceVault;
        var kingdomLevel = xpVault.KingdomLevel;
        kingdomLevelText.SetText($"Kingdom Level: {kingdomLevel + 1}");
        // "f0" drops decimals: 1234.6 XP shows as "1235", followed by the XP needed for level
        // kingdomLevel + 1.
        xpText.SetText($"{xpVault.Experience.ToString("f0")}/{xpVault.GetExpForLevel(kingdomLevel + 1).ToString("f0")}");
    }
}
