/*
 * Mirrors the area spell's state in a UI view every frame and triggers the spell on click, or
 * shows a localized notice when the spell is unavailable.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Velravex;

public class AoeSpellHandler : MonoBehaviour {
    public TextMeshProUGUI timerText;
    public Image cooldownFill;
    public GameObject spellView;

    [LocalizationTerm]
    public string notAvailableTerm;

    void Update() {
        spellView.SetActive(GameService.AoeManager.IsAoeSpellUnlocked());
        timerText.text = GameService.AoeManager.GetAoeRemainingTime();
        // Fill is the remaining seconds divided by the cooldown, and the division happens before
        // the float cast.
        cooldownFill.fillAmount = (float)(GameService.AoeManager.GetSecondsRemaining() / GameService.AoeManager.GetAoeCooldown());
    }

    public void OnClick() {
        if (GameService.AoeManager.IsAoeAvailable()) {
            GameService.AoeManager.Use();
        } else {
            InfoText.Show(VelravexLocalization.GetTranslation(notAvailableTerm), InfoTextType.NEGATIVE);
        }
    }
}
