/*
 * A two-step button whose cost label shows the same text on both its first view and its confirm
 * view.
 */
using TMPro;
using UnityEngine;

public class ConfirmCostTwoStepButton : TwoStepButton
{
       
    public TextMeshProUGUI costText;
    public TextMeshProUGUI costConfirmText;
    
    public void RefreshCost(string cost)
    {
        RefreshButtonState();
        costText.SetText(cost);
        costConfirmText.SetText(cost); 
    }
}
