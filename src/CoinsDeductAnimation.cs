/*
 * Shows a formatted cost on a spawned label and destroys the object when an animation event passes
 * the message AnimationEnd.
 */
using System;
using TMPro;
using UnityEngine;

public class CoinsDeductAnimation : MonoBehaviour
{
    public TextMeshProUGUI coinsText;
    public void Initialize(float cost) 
    {
        coinsText.SetText(NumberFormatter.FormatNumber(cost));
    }

    public void OnAnimationEnd(string message)
    {
        // Any other message leaves the object in place.
        if (message.Equals("AnimationEnd"))
        {
            Destroy(gameObject);
        }
    }
}
