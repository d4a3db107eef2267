/*
 * Long-text popup that shows the downloaded terms of service text.
 */
namespace Velravex.LaunchGate
{
    public class UiTermsPopup : UiLongTextPopup
    {
        protected override void SetLongText()
        {
            _longText.text = _launchGateSettings.TermsOfServiceText;
        }
    }
}
