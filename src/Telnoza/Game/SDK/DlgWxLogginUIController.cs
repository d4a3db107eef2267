using TencentAd.Native;
using uframework;
using UnityEngine;
using UnityEngine.UI;

namespace Telnoza.Game.SDK
{
    [RequireComponent(typeof(ScaleAlphaDialogAnimate))]
    public class DlgWxLogginUIController : AnimateDialogController<ScaleAlphaDialogAnimate>
    {
        public override string[] actions => new string[]
        {
            "DlgClose",
        };

        public LogginAgreement logginAgreement;

        public void SetData()
        {
        }
    }
}
