/*
 * Shows a granted reward's icon and description, which the caller fills through Init after
 * creating the popup.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class RewardPopup : Popup
{
    public Image rewardIcon;
    public TextMeshProUGUI itemDescription;

    public void Init(Sprite icon, string rewardDescription)
    {
        rewardIcon.sprite = icon;
        itemDescription.text = rewardDescription;
    }
}
