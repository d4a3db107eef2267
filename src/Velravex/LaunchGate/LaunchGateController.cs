/*
 * Runs a one-time consent gate. If no stored flag shows the player already accepted, it shows the
 * gate UI, downloads the enabled policy pages into the shared settings asset and opens the main
 * popup. Every ending path goes through CloseLaunchGate, which deactivates this object and raises
 * OnLaunchGateDone. Only acceptance through ConfirmTerms stores the flag.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

namespace Velravex.LaunchGate
{
    public class LaunchGateController : MonoBehaviour
    {
        /// <summary>
        /// Raised whenever the gate closes, for any reason. When the flag is already set and
        /// ShowManualy is off, it fires inside this component's Start, so handlers added after that
        /// do not see that close.
        /// </summary>
        public event System.Action OnLaunchGateDone;

        private const string LAUNCH_GATE_CONFIRMED_KEY = "launch_gate_confirmed";

        [SerializeField]
        private LaunchGateSettings _launchGateSettings;
        [SerializeField]
        private UiLaunchGateController _uiLaunchGateController;

        /// <summary>
        /// An offline skip still raises the done event but stores no flag, so the gate is tried
        /// again next time.
        /// </summary>
        public void TryToShowLaunchGate()
        {
            if (IsGateAlreadyConfirmed())
            {
                CloseLaunchGate();
                return;
            }

            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                CloseLaunchGate();
                return;
            }

            StartCoroutine(ShowLaunchGate());
        }

        public void ConfirmTerms()
        {
            SaveGateConfirmed();
            CloseLaunchGate();
        }

        private void Start()
        {
            ValidateReferences();

            _uiLaunchGateController.Init(this, _launchGateSettings);

            // With ShowManualy set, nothing shows until TryToShowLaunchGate is called, for example
            // through LaunchGateService.
            if (_launchGateSettings.ShowManualy)
            {
                return;
            }

            TryToShowLaunchGate();
        }

        private void SaveGateConfirmed()
        {
            PlayerPrefs.SetInt(LAUNCH_GATE_CONFIRMED_KEY, 1);
        }

        private bool IsGateAlreadyConfirmed()
        {
            // GetInt returns 0 for a missing key, so a fresh install counts as unconfirmed.
            return PlayerPrefs.GetInt(LAUNCH_GATE_CONFIRMED_KEY) > 0;
        }

        /// <summary>
        /// Shows the canvas first, then fetches the privacy page and then the terms page, one after
        /// the other. The main popup opens only after every enabled download succeeds. With only
        /// UsePrivacyPolicy on, one request runs before OpenMainWindow.
        /// </summary>
        private IEnumerator ShowLaunchGate()
        {
            _uiLaunchGateController.Show();

            if (_launchGateSettings.UsePrivacyPolicy)
            {
                var privacyRequest = UnityWebRequest.Get(_launchGateSettings.PrivacyPolicyLink);
                yield return privacyRequest.SendWebRequest();

                // Any non-empty error hides the canvas and closes the gate without storing the
                // flag.
                if (!string.IsNullOrEmpty(privacyRequest.error))
                {
                    Debug.LogError($"[LaunchGate] {privacyRequest.error}");
                    privacyRequest.Dispose();
                    _uiLaunchGateController.Hide();
                    CloseLaunchGate();
                    yield break;
                }

                _launchGateSettings.PrivacyPolicyText = privacyRequest.downloadHandler.text;
                privacyRequest.Dispose();
            }

            if (_launchGateSettings.UseTermsOfService)
            {
                var termsRequest = UnityWebRequest.Get(_launchGateSettings.TermsOfServiceLink);
                yield return termsRequest.SendWebRequest();

                if (!string.IsNullOrEmpty(termsRequest.error))
                {
                    Debug.LogError($"[LaunchGate] {termsRequest.error}");
                    termsRequest.Dispose();
                    _uiLaunchGateController.Hide();
                    CloseLaunchGate();
                    yield break;
                }

                _launchGateSettings.TermsOfServiceText = termsRequest.downloadHandler.text;
                termsRequest.Dispose();
            }

            _uiLaunchGateController.OpenMainWindow();
        }

        private void CloseLaunchGate()
        {
            // Deactivating the GameObject also stops any coroutine still running on this
            // component.
            gameObject.SetActive(false);
            OnLaunchGateDone?.Invoke();
        }

        private void ValidateReferences()
        {
            if (_launchGateSettings == null)
            {
                Debug.LogError($"[LaunchGate] Reference to LaunchGateSettings was not assigned!");
                return;
            }
            if (_uiLaunchGateController == null)
            {
                Debug.LogError("[LaunchGate] Reference to UiLaunchGateController was not assigned!");
                return;
            }
            if (_launchGateSettings.UsePrivacyPolicy && string.IsNullOrEmpty(_launchGateSettings.PrivacyPolicyLink))
            {
                Debug.LogError("[LaunchGate] Privacy Policy link is not defined!");
            }

            if (_launchGateSettings.UseTermsOfService && string.IsNullOrEmpty(_launchGateSettings.TermsOfServiceLink))
            {
                Debug.LogError("[LaunchGate] Terms of Service link is not defined!");
            }
        }

        /// <summary>
        /// Sets the flag back to 0 from the inspector context menu, so the gate shows again.
        /// </summary>
        [ContextMenu("Reset Confirmation")]
        private void ResetConfirmation()
        {
            PlayerPrefs.SetInt(LAUNCH_GATE_CONFIRMED_KEY, 0);
        }
    }
}
