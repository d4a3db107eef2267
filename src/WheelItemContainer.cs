/*
 * Shows one wheel reward's sprite and title text.
 */
using UnityEngine;
using UnityEngine.UI;

public class WheelItemContainer : MonoBehaviour {
    public Image image;
    public TMPro.TextMeshProUGUI text;

    public void Init(Sprite sprite, string title) {
        image.sprite = sprite;
        text.text = title;
    }
}
