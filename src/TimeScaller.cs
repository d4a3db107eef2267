/*
 * Copies the slider value into the global time scale every frame and shows it as text, so while
 * active it overrides any other time scale change.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeScaller : MonoBehaviour
{
    public Slider slider;
    public Text text;

    private void Update()
    {
        float value = slider.value;
        Time.timeScale = value;
        text.text = "Time Scale: x" + value;
    }
}
