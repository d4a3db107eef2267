/*
 * Drives the boss-fight countdown text and the boss health bar. Outside a boss fight it does
 * nothing. During one, each frame it rounds the remaining time up to whole seconds. It rewrites
 * the coloured timer text only when that second changes, and punches the text's scale once the
 * threshold is reached. The health fill is driven toward the boss's hp fraction, or toward zero
 * once the boss is missing or dead.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using QuickEngine.Extensions;

public class BattleTimerUI : MonoBehaviour
{
    // Const
    private const float FILL_SPEED = 0.3f;

    // Seriailze
    public int timeAlmostElapsedThreshold = 10;
    public TextMeshProUGUI battleTimerText;
    public Color timeAlmostElapsedColor;
    public Color timeNormalColor;

    public Image fill;

    public RectTransform fillPointer;

    // Privat
    private int lastSecondsRemaining = 0;

    private BattleAI currentBoss;

    /// <summary>
    /// The boss is looked up once per enable, and the fill starts full again each time.
    /// </summary>
    private void OnEnable()
    {
        currentBoss = BattleService.UnitSpawner.GetSpawnedBoss();
        fill.fillAmount = 1;
    }

    void Update()
    {
        if (!BattleService.BattleController.IsBossFight)
            return;
        // Set text
        var roundedSeconds = Mathf.Max(0, Mathf.CeilToInt(BattleService.BattleController.BattleTimeRemaining));

        // lastSecondsRemaining starts at 0, so a rounded value of 0 on the first frame writes no
        // text.
        if (lastSecondsRemaining != roundedSeconds)
        {
            battleTimerText.SetText(GetTimerText(roundedSeconds));

            if (roundedSeconds <= timeAlmostElapsedThreshold)
                battleTimerText.transform.DODefaultPunchScale(0.2f);

            lastSecondsRemaining = roundedSeconds;
        }

        // Update fill
        if (currentBoss != null && currentBoss.IsAlive)
        {
            UpdateFill((float)currentBoss.stats.hp / (float)currentBoss.stats.maxHp);
        }
        else
        {
            UpdateFill(0);
        }
    }

    private string GetTimerText(int secondsRemaining)
    {
        var timeString = NumberFormatter.FormatTimeSemicolonStyle(secondsRemaining, precise: false);

        return DecorateWithColor(timeString, secondsRemaining);
    }

    private string DecorateWithColor(string text, int secondsRemaining)
    {
        // At exactly the threshold the warning colour is used, matching the punch condition above.
        var color = secondsRemaining > timeAlmostElapsedThreshold ? timeNormalColor : timeAlmostElapsedColor;
        // Builds a TextMeshPro colour tag from the colour's RGB hex, so any alpha is dropped.
        return "<#" + ColorUtility.ToHtmlStringRGB(color) + ">" + text + "</color>";
    }


    /// <summary>
    /// Only ever lowers the fill, by FILL_SPEED per second, so a full bar takes about 3.3 seconds
    /// to empty at 0.3. If the target is above the current fill nothing changes, and a higher hp is
    /// not shown until OnEnable resets the fill to 1.
    /// </summary>
    private void UpdateFill(float amount)
    {
        if (fill.fillAmount > amount)
        {
            fill.fillAmount -= FILL_SPEED * Time.deltaTime;
            fillPointer.pivot = new Vector2(fill.fillAmount, 0.5f);
        }
    }
}
