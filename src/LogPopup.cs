/*
 * A popup that copies the shared debug log text into its label every frame.
 */
using TMPro;
using UnityEngine;

public class LogPopup : Popup
{
    public TextMeshProUGUI infoText;

    public void Update()
    {
        infoText.text = TimedDebug.log;
    }
}
