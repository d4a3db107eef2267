/*
 * Long-text popup that shows the downloaded privacy policy text.
 */
namespace Velravex.LaunchGate
{
    public class UiPrivacyPopup : UiLongTextPopup
    {
        protected override void SetLongText()
        {
            _longText.text = _launchGateSettings.PrivacyPolicyText;
        }
    }
}
