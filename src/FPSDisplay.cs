/*
 * Keeps an exponentially smoothed frame time, and each GUI pass draws a label in a strip along the
 * top left, sized to 2% of the screen height.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
    private float deltaTime = 0.0f;

    void Update()
    {
        // Moves 10% toward the latest frame time, e.g. 0.02 with a 0.03 frame gives 0.021.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
    }

    void OnGUI()
    {
        int w = Screen.width, h = Screen.height;

        GUIStyle style = new GUIStyle();

        // Integer maths: a screen 1920 pixels tall gives 38.
        Rect rect = new Rect(0, 0, w, h * 2 / 100);
        style.alignment = TextAnchor.UpperLeft;
        style.fontSize = h * 2 / 100;
        style.normal.textColor = new Color(0f, 0f, 0.5f, 1.0f);
        string text = "";
        GUI.Label(rect, text, style);
    }
}
