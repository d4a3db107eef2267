/*
 * Counts down the enemies left before the boss fight. Each frame it eases the fill toward beaten
 * divided by required, and fills the localized text with the remaining count, converting highlight
 * markup to the configured colour.
 */
using QuickEngine.Extensions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Velravex;

public class BossCounter : MonoBehaviour
{
    public TextMeshProUGUI counterText;
    public Image fill;
    public RectTransform fillPointer;
    [LocalizationTerm] public string defeatEnemiesTerm;
    
    private int numberToReach;
    private string localizedDefeatEnemiesText;

    private void Start()
    {
        numberToReach = GameService.GameConfig.numberOfEnemiesToFightBoss;
        localizedDefeatEnemiesText = VelravexLocalization.GetTranslation(defeatEnemiesTerm);
    }

    private void Update()
    {
        var mgr = GameService.BattlesManager;
        // The float cast avoids integer division, so 3 of 10 beaten gives a target of 0.3.
        UpdateFill(mgr.enemiesBeatenCounter / (float) numberToReach);
        counterText.SetText((string.Format(localizedDefeatEnemiesText, (numberToReach - mgr.enemiesBeatenCounter).ToString())).ConvertHighlightToColour(GameService.GameConfig.textHilightColorHash));
    }

    private void UpdateFill(float amount)
    {
        // Lerping by 10 times deltaTime closes about a sixth of the gap per frame at 60 fps, so
        // the bar eases in rather than snapping; the pointer pivot follows the fill.
        fill.fillAmount = Mathf.Lerp(fill.fillAmount, amount, 10 * Time.deltaTime);
        fillPointer.pivot = new Vector2(fill.fillAmount, 0.5f);
    }
}
