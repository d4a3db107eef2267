using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Velravex;

/// <summary>
/// Shows the kingdom level and an XP bar for the experience vault. Start subscribes to its change
/// event and draws the current state, and each event draws the state again. Updates whose
/// experience is lower than the last drawn value are ignored. The bar moves by a coroutine that
/// eases toward the target and restarts on each update.
/// </summary>
public class XPCounterUI : VelravexBehaviour
{
    private const float LERP_ERROR_MARGIN = 0.05f;
    public TextMeshProUGUI kingdomLevelText, xpText;
    public Image experienceFill;
    public RectTransform fillPointer;
    public float fillSpeed = 10;
    private ExperienceVault vault;
    /// <summary>
    /// Total experience last drawn; any update below it is skipped.
    /// </summary>
    int lastExperience;
    private Coroutine fillRoutine;

    // Start is called before the first frame update
    void Start()
    {
        vault = GameService.ExperienceVault;
        vault.onExperienceChanged += OnExperienceChanged;

        lastExperience = GameService.ExperienceVault.Experience;

        var level = GameService.ExperienceVault.KingdomLevel;

        var expForCurrentLevel = vault.GetExpForLevel(level);
        var expForNextLevel = vault.GetExpForLevel(level + 1);

        UpdateUI(new XpData(level, vault.Experience, expForNextLevel,expForCurrentLevel));
    }

    void OnExperienceChanged(XpData xpData)
    {
        
        UpdateUI(xpData);
    }

    void UpdateUI(XpData xpData)
    {
        if(xpData.experience >= lastExperience)
        {
            // Levels start at 0, so the label shows them from 1.
            kingdomLevelText.SetText((xpData.kingdomLevel + 1).ToString());

            // Example: level thresholds 100 and 250 with 160 experience show "60 / 150" and a fill
            // target of 0.4.
            xpText.text = (xpData.experience - xpData.expForCurrentLevel).ToString() + " / " + (xpData.expForNextLevel - xpData.expForCurrentLevel).ToString();
            float normalizedXP = (float)(xpData.experience- xpData.expForCurrentLevel) / ((float)xpData.expForNextLevel - (float)xpData.expForCurrentLevel);
            // Stops the previous animation so two coroutines do not move the same fill.
            if (fillRoutine != null) StopCoroutine(fillRoutine);
            fillRoutine = StartCoroutine(UpdateFill(normalizedXP));
            lastExperience = xpData.experience;
        }
    }

    IEnumerator UpdateFill(float amount)
    {
        yield return new WaitUntil(()=>
        {
            // Each frame closes a share of the remaining gap: fillSpeed 10 at 0.016 seconds per
            // frame covers about 16 percent of it.
            experienceFill.fillAmount = Mathf.Lerp(experienceFill.fillAmount, amount, fillSpeed * Time.deltaTime);
            fillPointer.pivot = new Vector2(experienceFill.fillAmount,0.5f);
            // Ends within 0.05 of the target; the lines after this snap the fill and pointer to
            // the exact value.
            return Math.Abs(experienceFill.fillAmount - amount) < LERP_ERROR_MARGIN;
        });
        experienceFill.fillAmount = amount;
        fillPointer.pivot = new Vector2(experienceFill.fillAmount, 0.5f);
    }

    private void OnDestroy()
    {
        // Uses the vault stored in Start, so this relies on Start having run.
        vault.onExperienceChanged -= OnExperienceChanged;
    }
}
