/*
 * View for the newer login prompt. It holds the agreement checkbox that the state reads on
 * confirm, and SetData does nothing.
 */
using uframework;
using UnityEngine;
using UnityEngine.UI;

namespace Telnoza.Game.SDK
{
    [RequireComponent(typeof(ScaleDialogAnimate))]
    public class DlgWxLoginNewUIController : AnimateDialogController<ScaleDialogAnimate>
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
