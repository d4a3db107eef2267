/*
 * Holds the gate's inspector-set switches and URLs as an asset. It also has two runtime-only text
 * properties, which LaunchGateController fills from the downloaded pages and the long-text popups
 * read.
 */
using UnityEngine;

namespace Velravex.LaunchGate
{
    [CreateAssetMenu(menuName = "Velravex/LaunchGateSettings", fileName = "LaunchGateSettings")]
    public class LaunchGateSettings : ScriptableObject
    {
        [SerializeField]
        private bool _showManualy;
        [SerializeField]
        private bool _usePrivacyPolicy;
        [SerializeField]
        private string _privacyPolicyLink;
        [SerializeField]
        private bool _useTermsOfService;
        [SerializeField]
        private string _termsOfServiceLink;

        /// <summary>
        /// Auto-properties are not serialized by Unity, so both texts stay null until a download
        /// succeeds in the current session.
        /// </summary>
        public string PrivacyPolicyText
        {
            get;
            set;
        }
        public string TermsOfServiceText
        {
            get;
            set;
        }

        public bool ShowManualy => _showManualy;
        public bool UsePrivacyPolicy => _usePrivacyPolicy;
        public string PrivacyPolicyLink => _privacyPolicyLink;
        public bool UseTermsOfService => _useTermsOfService;
        public string TermsOfServiceLink => _termsOfServiceLink;
    }
}
