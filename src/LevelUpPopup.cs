/*
 * Level-up popup that Init fills with the reached level and premium amount, which Start then reads
 * once. Init must therefore run right after instantiation. Start toggles the slot and area-spell
 * hints, writes the texts, and plays each Spine graphic's show animation followed by a looping
 * idle.
 */
using System.Collections.Generic;
using Spine.Unity;
using TMPro;
using UnityEngine;
using Velravex;

public class LevelUpPopup : Popup
{
    const string SHOW_ANIM_NAME = "create";
    const string IDLE_ANIM_NAME = "idle";

    public TextMeshProUGUI levelText;
    public TextMeshProUGUI premiumCurrencyAddedText;
    public TextMeshProUGUI slotText;
    public GameObject inventorySlotContainer;
    public GameObject aoeSpellSlotContainer;
    public SkeletonGraphic levelSpine;
    
    public List<SkeletonGraphic> rewardsSpines;

    [LocalizationTerm("")]
    public string plusDiamondsTerm;
    private int premiumCurrencyAdded;
    private int level;



    public void Init(int level, int premiumCurrencyAdded)
    {
        this.premiumCurrencyAdded = premiumCurrencyAdded;
        this.level = level;
    }

    protected override void Start()
    {
        base.Start();
        GameConfig gameConfig = GameService.GameConfig;

        // The inventory-slot hint shows while the level is at most the number of slots not premium
        // and not already unlocked; for example, 12 total, 2 premium and 4 unlocked give 6, so
        // levels 1 to 6 show it.
        inventorySlotContainer.SetActive(level <= gameConfig.totalNumberOfSlots - gameConfig.numberOfPremiumSlots - gameConfig.unlockedSlots);
        // Uses the vault's current kingdom level rather than the level given to Init, and shows
        // the hint only at that exact threshold level.
        aoeSpellSlotContainer.SetActive(GameService.ExperienceVault.KingdomLevel == gameConfig.minAoeSpellMinKingdomLvl);
        
        SetupText();
        SetupSpines();
    }

   
	
    private void SetupText()
    {
        levelText.text = (level + 1).ToString();

        
        // The localized term is a format string whose {0} receives the amount wrapped in highlight
        // tags; the result goes to ConvertHighlightToColour with the configured colour hash.
        string premiumCurrencyDescription = ExtensionMethods.ConvertHighlightToColour(
            string.Format(VelravexLocalization.GetTranslation(plusDiamondsTerm, false), "<highlight>" + premiumCurrencyAdded + "</highlight>"), GameService.GameConfig.textHilightColorHash);
        premiumCurrencyAddedText.text = premiumCurrencyDescription;
        // Converts the highlight tags already present in the slot text set on the prefab.
        slotText.text = ExtensionMethods.ConvertHighlightToColour(slotText.text, GameService.GameConfig.textHilightColorHash);
    }

    private void SetupSpines()
    {
        levelSpine.AnimationState.SetAnimation(0, SHOW_ANIM_NAME, false);
        // Queued on track 0 with zero delay, so the idle loop starts once the one-shot create
        // animation ends.
        levelSpine.AnimationState.AddAnimation(0, IDLE_ANIM_NAME, true, 0f);

        rewardsSpines.ForEach(s => {
            s.AnimationState.SetAnimation(0, SHOW_ANIM_NAME, false);
            s.AnimationState.AddAnimation(0, IDLE_ANIM_NAME, true, 0f);
        });
    }
}
