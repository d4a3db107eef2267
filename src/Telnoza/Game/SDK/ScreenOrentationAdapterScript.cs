/*
 * Watches the screen shape every frame and, when it flips between portrait and landscape, swaps
 * the X and Y of the canvas's CanvasScaler reference resolution so the layout keeps its
 * proportions.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Telnoza.Game.SDK
{
public class ScreenOrentationAdapterScript : MonoBehaviour
{
    [Header("当前Canvas")]
    [SerializeField]
    private Canvas canvas;

    /// <summary>
    /// Starts true, so a scene that opens in landscape swaps on its first Update; a square screen
    /// counts as portrait.
    /// </summary>
    bool isVerticalWithScreen = true;

    void Update()
    {
        if (Screen.width > Screen.height)
        {
            if(isVerticalWithScreen)
            {
                ExChangeCanvasReferenceResolutionXY();
            }
            isVerticalWithScreen = false;
            return;
        }
        if (!isVerticalWithScreen)
        {
            ExChangeCanvasReferenceResolutionXY();
        }
        isVerticalWithScreen = true;
    }


    void ExChangeCanvasReferenceResolutionXY()
    {
        Vector2 size = canvas.GetComponent<CanvasScaler>().referenceResolution;
        float sizex = size.y;
        float sizey = size.x;
        canvas.GetComponent<CanvasScaler>().referenceResolution = new Vector2(sizex, sizey);
    }
}
}
