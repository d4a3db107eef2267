/*
 * Owns the gate's canvas and popups. Init wires the popups to this controller and the settings and
 * builds the localized consent sentence with clickable links. Show and Hide toggle the canvas, and
 * OpenMainWindow swaps the visible popup. Link clicks open the policy URLs through the game SDK,
 * and acceptance goes back to LaunchGateController.
 */
using Telnoza.Game.SDK;
using TMPro;
using UnityEngine;

namespace Velravex.LaunchGate
{
    public class UiLaunchGateController : MonoBehaviour
    {
        [SerializeField]
        private UiPopup _mainPopup;
        [SerializeField]
        private UiPopup _privacyPopup;
        [SerializeField]
        private UiPopup _termsPopup;
        [SerializeField]
        private TextMeshProUGUI _descriptionText;
        [LocalizationTerm]
        [SerializeField]
        private string _termsDescriptionTerm;
        [LocalizationTerm]
        [SerializeField]
        private string _privacyPolicyTerm;
        [LocalizationTerm]
        [SerializeField]
        private string _termsTerm;

        private LaunchGateController _launchGateController;
        private LaunchGateSettings _launchGateSettings;
        private Canvas _canvas;
        /// <summary>
        /// Stays null until the first OpenMainWindow; CloseCurrentPopup allows for that.
        /// </summary>
        private UiPopup _currentPopup;

        /// <summary>
        /// The link IDs "terms" and "privacy" must match the IDs that UiMainPopup compares against
        /// when its text is clicked.
        /// </summary>
        private const string TERMS_LINK_FORMAT = "<link=\"terms\"><color=\"blue\">{0}</color></link>";
        private const string PRIVACY_LINK_FORMAT = "<link=\"privacy\"><color=\"blue\">{0}</color></link>";

        public void Init(LaunchGateController launchGateController, LaunchGateSettings launchGateSettings)
        {
            _launchGateController = launchGateController;
            _launchGateSettings = launchGateSettings;

            // Needs a Canvas on this same GameObject, since Show, Hide and ConfirmTerms all toggle
            // it.
            _canvas = GetComponent<Canvas>();

            _mainPopup.Init(this, _launchGateSettings);
            _privacyPopup.Init(this, _launchGateSettings);
            _termsPopup.Init(this, _launchGateSettings);

            var termsLink = string.Format(TERMS_LINK_FORMAT, VelravexLocalization.GetTranslation(_termsTerm));
            var privacyPolicyLink = string.Format(PRIVACY_LINK_FORMAT, VelravexLocalization.GetTranslation(_privacyPolicyTerm));

            var termsDescriptionFormat = VelravexLocalization.GetTranslation(_termsDescriptionTerm);
            // The translated format takes the privacy link as {0} and the terms link as {1}. A
            // translation "Accept {0} and {1}" yields both blue linked phrases in that order.
            _descriptionText.text = string.Format(termsDescriptionFormat, privacyPolicyLink, termsLink);
        }

        public void Show()
        {
            _canvas.enabled = true;
        }

        public void Hide()
        {
            _canvas.enabled = false;
        }

        public void OpenMainWindow()
        {
            CloseCurrentPopup();
            _currentPopup = _mainPopup;
            _currentPopup.Show();
        }

        public void OpenTermsOfService()
        {
            if (!_launchGateSettings.UseTermsOfService)
            {
                Debug.LogError("[LaunchGate] Terms of use are disabled!");
                return;
            }
            TelnozaGameSDK.OpenUrl(_launchGateSettings.TermsOfServiceLink);
        }

        public void OpenPrivacyPolicy()
        {
            if (!_launchGateSettings.UsePrivacyPolicy)
            {
                Debug.LogError("[LaunchGate] Privacy policy is disabled!");
                return;
            }
            TelnozaGameSDK.OpenUrl(_launchGateSettings.PrivacyPolicyLink);
        }

        /// <summary>
        /// The controller call deactivates the gate object and raises the done event before this
        /// canvas is disabled.
        /// </summary>
        public void ConfirmTerms()
        {
            _launchGateController.ConfirmTerms();
            _canvas.enabled = false;
        }

        private void CloseCurrentPopup()
        {
            if (_currentPopup == null)
            {
                return;
            }

            _currentPopup.Hide();
        }
    }
}
