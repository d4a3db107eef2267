/*
 * Controller for the withdraw failure dialog. It puts the given description straight into
 * text_desc and declares both DlgClose and FeedBackClick as actions.
 */
using uframework;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;
using Torvator;

namespace Telnoza.Game.SDK
{
    [RequireComponent(typeof(ScaleDialogAnimate))]
    public class DlgWithDrawFailTipsUIController : AnimateDialogController<ScaleDialogAnimate>
    {
        #region implemented abstract members of BaseDialogController
        public override string[] actions { get { return new string[]{ "DlgClose", "FeedBackClick"}; } }

        #endregion

        public Text text_desc;

        public void SetData(string desc)
        {
            text_desc.text = desc;
        }

    }
}
