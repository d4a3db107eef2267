/*
 * Turns clicks on a TextMeshPro text into a string event that carries the ID of the clicked link.
 * Clicks outside any link are ignored.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace Velravex.LaunchGate
{
    [RequireComponent(typeof(TextMeshProUGUI))]
    public class UiTextButton : MonoBehaviour, IPointerClickHandler
    {
        public TextButtonEvent onClick = new TextButtonEvent();

        private TextMeshProUGUI _text;

        private void Awake()
        {
            _text = GetComponent<TextMeshProUGUI>();
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // A null camera suits a Screen Space Overlay canvas. The hit test uses the current
            // mouse position.
            int linkIndex = TMP_TextUtilities.FindIntersectingLink(_text, Input.mousePosition, null);
            if (linkIndex == -1)
            {
                // Did not click on link.
                return;
            }

            TMP_LinkInfo linkInfo = _text.textInfo.linkInfo[linkIndex];
            // GetLinkID returns the ID from the link tag, such as "privacy".
            onClick?.Invoke(linkInfo.GetLinkID());
        }
    }

    [System.Serializable]
    public class TextButtonEvent : UnityEvent<string>
    {
    }
}
