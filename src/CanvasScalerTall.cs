/*
 * On screens narrower than 9:16 the scaler leans toward matching width (0.33); otherwise it
 * matches height fully (1).
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CanvasScaler))]
public class CanvasScalerTall : MonoBehaviour
{
    private void Awake()
    {
        var canvasScaler = GetComponent<CanvasScaler>();

        if ((float)Screen.width / Screen.height < GameConfig.TALL_SCREEN_RATIO_LIMIT)
            canvasScaler.matchWidthOrHeight = 0.33f;
        else
            canvasScaler.matchWidthOrHeight = 1;
    }
}
