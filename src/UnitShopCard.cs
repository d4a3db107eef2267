/*
 * A shop card for one unit, with buying delegated to a UnitBuyer created in Init. Init must run
 * before the first Update. Each frame, Update swaps between the regular and premium backgrounds,
 * shows the lock overlay, enables the buy button only when the buyer allows it, and shows either
 * the localized locked text or the cost. The unit's Spine graphic turns black while the card is
 * locked.
 */
using DG.Tweening;
using Spine;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Velravex;

public class UnitShopCard : MonoBehaviour {
    /// <summary>
    /// This tag wraps the damage number; ConvertHighlightToColour later turns it into the
    /// configured highlight colour.
    /// </summary>
    public const string HIGHLIGHT = "<highlight>{0}</highlight>";

	public GameObject regularBackground;
	public GameObject premiumBackground;
	public GameObject lockedBackground;

	public Transform skeletonContainer;
	public TextMeshProUGUI costText;
	public UIButton buyUnitButton;

    [HideInInspector]
	public UnitID id;
	public UnitBuyer unitBuyer { get; private set; }

	public TextMeshProUGUI damageText;
	public TextMeshProUGUI unitNumberText;
	public TextMeshProUGUI unitNameText;
    
    [LocalizationTerm]
    public string damageTerm;
    [LocalizationTerm]
    public string lockedTerm;

	private SkeletonGraphic droppableGraphic;

	public void Init(Unit unit) {
		id = unit.id;
		unitBuyer = new UnitBuyer(id);

		droppableGraphic = Instantiate(unit.battleDragPrefab, skeletonContainer, false).GetComponent<SkeletonGraphic>();
		// The graphic is for display only, so it does not catch clicks meant for the card.
		droppableGraphic.raycastTarget = false;

		UpdateDmgText();
		// Merge levels start at 0, so the shown number is one-based; for example, level 0 shows
		// "1".
		unitNumberText.text = (GameService.UnitVault.GetMergeLevel(unit.id) + 1).ToString();
		unitNameText.text = unit.Name;
	}

	private void Update() {
		UpdateBackground();
		UpdateView();
	}

	private void UpdateBackground() {
		bool isBoughtWithPremium = unitBuyer.IsBoughtWithPremium();
		regularBackground.SetActive(!isBoughtWithPremium);
		premiumBackground.SetActive(isBoughtWithPremium);

		lockedBackground.SetActive(IsLocked());
	}

	public bool IsLocked() {
		return unitBuyer.IsLockedForBuying();
	}

	public void OnCardClicked() {
		unitBuyer.Buy();
	}

	private void UpdateView() {
		buyUnitButton.IsClickable = unitBuyer.CanBuyItem();
		costText.text = IsLocked() ? VelravexLocalization.GetTranslation(lockedTerm) : unitBuyer.GetVisualCost();
		droppableGraphic.color = IsLocked() ? Color.black : Color.white;
	}

	public void UpdateDmgText()
	{
        Unit unit = GameService.UnitVault.GetUnit(id);

        string localization = VelravexLocalization.GetTranslation(damageTerm);
        string dmg = string.Format(HIGHLIGHT, NumberFormatter.FormatNumber(unit.stats.dps));
        // The localized term is a format string with {0} for the damage. For example, a term "DMG
        // {0}" becomes "DMG <highlight>…</highlight>" around the formatted dps, and the tag is
        // then turned into a colour.
        string lastText = string.Format(localization, dmg).ConvertHighlightToColour(GameService.GameConfig.textHilightColorHash); 
        
        damageText.SetText(lastText);
	}

}
