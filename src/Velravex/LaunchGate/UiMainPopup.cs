/*
 * Main consent popup. A click on a link in its text asks the UI controller to open the matching
 * policy URL, and its confirm button accepts the terms.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Velravex.LaunchGate
{
    public class UiMainPopup : UiPopup
    {
        [SerializeField]
        private UiTextButton _textButton;
        [SerializeField]
        private Button _confirmButton;

        private const string PRIVACY_TEXT_ID = "privacy";
        private const string TERMS_TEXT_ID = "terms";

        public override void Init(UiLaunchGateController uiLaunchGateController, LaunchGateSettings launchGateSettings)
        {
            base.Init(uiLaunchGateController, launchGateSettings);

            // Clearing before adding stops repeated Init calls from stacking handlers.
            _textButton.onClick.RemoveAllListeners();
            _textButton.onClick.AddListener(TextClicked);

            _confirmButton.onClick.RemoveAllListeners();
            _confirmButton.onClick.AddListener(ConfirmClicked);
        }

        /// <summary>
        /// Receives the link ID from UiTextButton. The comparison is exact and case-sensitive, so
        /// an ID other than "privacy" or "terms" does nothing.
        /// </summary>
        private void TextClicked(string textId)
        {
            if (textId.Equals(PRIVACY_TEXT_ID))
            {
                _uiLaunchGateController.OpenPrivacyPolicy();
            }
            else if (textId.Equals(TERMS_TEXT_ID))
            {
                _uiLaunchGateController.OpenTermsOfService();
            }
        }

        private void ConfirmClicked()
        {
            _uiLaunchGateController.ConfirmTerms();
        }
    }
}
