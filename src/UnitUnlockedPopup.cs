/*
 * Celebrates a newly unlocked unit: each enable plays confetti, fills the name, damage and level
 * texts, and spawns a merge animation from the previous unit to the new one. Hide deactivates the
 * last spawned animation.
 */
using Ez.Pooly;
using TMPro;
using UnityEngine;
using Velravex;
using Language = Velravex.VelravexLocalization;

public class UnitUnlockedPopup : Popup
{
    public TextMeshProUGUI unitNameText;
    public TextMeshProUGUI damageText;
    public TextMeshProUGUI levelText;
    public Transform unitContainer;
    public GameObject mergeAnimationPrefab;

    private UnitMergeAnimation mergeAnimation;
    
    [LocalizationTerm]
    public string damageTerm;

    protected void OnEnable ()
    {
        GameService.UIEffectsManager.ShowConfettiAnimation();
        
        // The highest unlocked level is the new unit; the unit one level below is what it merged
        // from.
        var nextLevel = GameService.BattleSlotScratchVault.HighestUnlockedLevel;
        var nextUnit = GameService.UnitVault.GetUnitByMergeLevel(nextLevel);
        var currentUnit = GameService.UnitVault.GetUnitByMergeLevel(nextLevel - 1);
        // The DPS value is wrapped in highlight tags, then ConvertHighlightToColour is given the
        // configured highlight colour hash.
        var damage = "<highlight>" + NumberFormatter.FormatNumber(nextUnit.stats.dps) + "</highlight>";
        // The translated term is a string.Format pattern, so it needs a {0} slot for the damage.
        damageText.SetText(string.Format(Language.GetTranslation(damageTerm), damage.ConvertHighlightToColour(GameService.GameConfig.textHilightColorHash)));
        // Shows the level one-based: level 2 displays "3".
        levelText.text = (nextLevel + 1).ToString();
        unitNameText.text = nextUnit.Name;
        
        // Each enable creates a fresh animation instance; the previous one is only deactivated,
        // never destroyed.
        mergeAnimation = VelravexBehaviour.InstantiateSame(mergeAnimationPrefab, unitContainer).GetComponent<UnitMergeAnimation>();
        mergeAnimation.PlayUnitUnlockedAnimationWith(nextUnit, currentUnit);
    }

    public override void Hide(System.Action onHideEnd, bool silent = false)
    {
        base.Hide(onHideEnd, silent);
        
        if (mergeAnimation != null)
        {
            mergeAnimation.gameObject.SetActive(false);
        }
    }
}
