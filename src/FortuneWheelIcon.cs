/*
 * Each frame it shows the wheel icon once the first boss fight has started and the notification
 * when the wheel timer has expired, and it refreshes the localized, highlighted spin text.
 */
using QuickEngine.Extensions;
using TMPro;
using UnityEngine;
using Velravex;

public class FortuneWheelIcon : MonoBehaviour
{
    public GameObject wheelIcon;
    public GameObject notification;
    public TextMeshProUGUI spinItText;

    [LocalizationTerm] public string spinItTerm;
    // Update is called once per frame
    void Update()
    {
        wheelIcon.SetActive(GameService.GameStats.firstBossFightStarted);
        notification.SetActive(GameService.WheelOfFortuneManager.IsTimerExpired());
        
        spinItText.text = VelravexLocalization.GetTranslation(spinItTerm).ConvertHighlightToColour(GameService.GameConfig.textHilightColorHash);
    }
}
