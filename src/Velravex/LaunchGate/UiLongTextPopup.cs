/*
 * Base for popups that show one long policy text with a close button. Each Show refreshes the text
 * from the settings, and closing returns to the main popup.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Velravex.LaunchGate
{
    public abstract class UiLongTextPopup : UiPopup
    {
        [SerializeField]
        private Button _closeButton;
        [SerializeField]
        protected TextMeshProUGUI _longText;

        public override void Init(UiLaunchGateController uiLaunchGateController, LaunchGateSettings launchGateSettings)
        {
            base.Init(uiLaunchGateController, launchGateSettings);

            // Clearing runtime listeners first stops repeated Init calls from adding CloseClicked
            // more than once.
            _closeButton.onClick.RemoveAllListeners();
            _closeButton.onClick.AddListener(CloseClicked);
        }

        public override void Show()
        {
            base.Show();
            SetLongText();
        }

        protected abstract void SetLongText();

        protected virtual void CloseClicked()
        {
            _uiLaunchGateController.OpenMainWindow();
        }
    }
}
