/*
 * Turns one button into a confirm-style control: the first click on an available button swaps to a
 * second view, and a click there runs the confirm action and returns to the first view. Callers
 * assign OnFirstClick, OnSecondClick and IsButtonAvailable before the first click, because the
 * click handler calls them directly. Availability also picks the sprites for the first view's
 * background and icon.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public abstract class TwoStepButton : MonoBehaviour
{
    public Button FirstViewContainer;
    public Button SecondViewContainer;

    public Sprite availableImage;
    public Sprite availableIcon;

    public Sprite unavailableImage;
    public Sprite unavailableIcon;

    private bool wasClicked;

    private Image firstViewBackground;
    public Image buttonIcon;
    
    public Action OnFirstClick { private get; set; }
    public Action OnSecondClick { private get; set; }
    public Func<bool> IsButtonAvailable { private get; set; }

    private void Start()
    {
        firstViewBackground = FirstViewContainer.GetComponent<Image>();

        RefreshButtonState();
        ResetButton();
    }

    public void OnButtonClicked()
    {
        // Availability is read before the sprites refresh, and the second click runs regardless of
        // it.
        bool isButtonAlive = IsButtonAvailable();
        RefreshButtonState();

        if (wasClicked)
        {
            SecondViewContainer.interactable = false;
            OnSecondClick();
            ResetButton();
            FirstViewContainer.transform.DOPunchScale(new Vector3(-.25f,-.25f,-.25f), .30f, 10,1);
            return;
        }

        if (isButtonAlive)
        {
            wasClicked = true;
            FirstViewContainer.interactable = false;
            OnFirstClick();
            ChangeViewToSecond();
            SecondViewContainer.transform.DOPunchScale(new Vector3(-.25f,-.25f,-.25f), .30f,10, 1);
        }
        else
        {
            // Finishing any running tween first keeps repeated punches from stacking on the scale.
            FirstViewContainer.transform.DOComplete();
            // OnFirstClick runs even when the button is unavailable, but the view stays on the
            // first step.
            OnFirstClick();
            FirstViewContainer.transform.DOPunchScale(new Vector3(-.25f,-.25f,-.25f), .30f, 10, 1);
        }
    }

    protected void RefreshButtonState()
    {
        // Tolerates an unassigned availability check and unset images by leaving the sprites
        // unchanged.
        if (IsButtonAvailable != null)
        {
            if (firstViewBackground != null)
            {
                firstViewBackground.sprite = IsButtonAvailable() ? availableImage : unavailableImage;
            }

            if (buttonIcon != null)
            {
                buttonIcon.sprite = IsButtonAvailable() ? availableIcon : unavailableIcon;
            }
        }
    }

    public void ResetButton()
    {
        wasClicked = false;
        RefreshButtonState();
        FirstViewContainer.interactable = true;
        SecondViewContainer.interactable = true;
        FirstViewContainer.gameObject.SetActive(true);
        SecondViewContainer.gameObject.SetActive(false);
    }

    private void ChangeViewToSecond()
    {
        FirstViewContainer.gameObject.SetActive(false);
        SecondViewContainer.gameObject.SetActive(true);
    }
}
