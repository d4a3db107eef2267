/*
 * Controller for the withdraw limit dialog. Its SetData is empty and its only declared action is
 * DlgClose.
 */
using uframework;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;
using Torvator;

namespace Telnoza.Game.SDK
{
    [RequireComponent(typeof(ScaleDialogAnimate))]
    public class DlgWithDrawLimitUIController : AnimateDialogController<ScaleDialogAnimate>
    {
        #region implemented abstract members of BaseDialogController
        public override string[] actions { get { return new string[]{ "DlgClose"}; } }

        #endregion

        public void SetData()
        {

        }
    }
}
