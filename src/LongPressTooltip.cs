/*
 * Shows the tooltip once the pointer has been held for more than half a second, and resets the
 * hold on hide.
 */
using UnityEngine;

public class LongPressTooltip : Tooltip
{
    private float timer;
    private bool isPointerDown;

    /// <summary>
    /// Replaces the base Update, so a key press does not hide this tooltip; time only accumulates
    /// while the pointer is held and the tooltip is hidden.
    /// </summary>
    public override void Update()
    {
        if (isPointerDown && !visible)
        {
            timer += Time.deltaTime;

            if (timer > 0.5f)
            {
                Show();
            }
        }
    }

    public void OnPointerDown()
    {
        isPointerDown = true;
    }

    /// <summary>
    /// Hide is the only place that clears isPointerDown, so it also ends the press.
    /// </summary>
    public override void Hide()
    {
        base.Hide();
        isPointerDown = false;
        timer = 0f;
    }
}
