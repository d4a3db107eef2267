/*
 * Shows the coin balance and the coins per second earned by spawned units. The rate text is
 * formatted every frame through a localized term, while the balance text refreshes at most every
 * 0.1 seconds.
 */
using System;
using Velravex;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CoinsCounterUI : MonoBehaviour
{
    private const float UPDATE_DELAY = 0.1f;
    private Vault vault;
    public TextMeshProUGUI coinsText;
    public TextMeshProUGUI coinsPerSecText;
    [LocalizationTerm] public string coinsPerSecondTerm;
    
    private float updateTimer;
    private String localizedTerm;
    
    private void Start()
    {
        vault = GameService.Vault;
        // The term is translated once at Start, and the formatted rate fills its {0} placeholder.
        localizedTerm = VelravexLocalization.GetTranslation(coinsPerSecondTerm);
    }

    void Update()
    {
        updateTimer += Time.deltaTime;
        string coinspersec = NumberFormatter.FormatNumber(BattleService.UnitSpawner.GetSpawnedUnitsDps());
        coinsPerSecText.text = string.Format(localizedTerm, coinspersec);
            
        if (updateTimer >= UPDATE_DELAY)
        {
            updateTimer = 0f;
            
            // Before Start has run the vault is null, so the balance text keeps its old value.
            if (vault != null)
            {
                coinsText.SetText(NumberFormatter.FormatNumber(vault.Value));
            }
        }
    }
}
