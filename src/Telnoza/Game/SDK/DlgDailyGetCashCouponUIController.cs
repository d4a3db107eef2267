/*
 * Shows the player's coupon count and offers actions that close this dialog and move the player
 * on.
 */
using uframework;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;
using Torvator;

namespace Telnoza.Game.SDK
{
    [RequireComponent(typeof(ScaleDialogAnimate))]
    public class DlgDailyGetCashCouponUIController : AnimateDialogController<ScaleDialogAnimate>
    {
        #region implemented abstract members of BaseDialogController
        public override string[] actions { get { return new string[]{ "DlgClose"}; } }

        #endregion
        public Text txtGuaziCount;
        public void SetData()
        {
            // The count is read from WithDrawManager once per SetData, so it does not change while
            // the dialog stays open.
            txtGuaziCount.text = string.Format("<size=41>{0}</size> 张",
                TSingleton<WithDrawManager>.Instance.info.GetEnergyCount());
        }

        public void GoGame()
        {
            DialogStateManager.Instance.FireAction("DlgClose");
            // Besides closing this dialog, this also closes DlgWithDrawNewState and records the
            // click.
            DialogStateManager.Instance.CloseDialog<DlgWithDrawNewState>();
            UBase.Instance.Usage.Record("pv_getOreEverydayGoGameClick");
        }
        public void GoTaskWall()
        {
            DialogStateManager.Instance.FireAction("DlgClose");
        }

        /// <summary>
        /// If AdZhuiguangHelper reports its icon was shown, all dialogs close and its icon click
        /// runs with source oreCenter; otherwise DlgZgAdGiftDescState opens instead.
        /// </summary>
        public void OnLiheOpenClick()
        {
            if (AdZhuiguangHelper.Instance.HasShowedIcon())
            {
                DialogStateManager.Instance.CloseAllPresentDialog();
                AdZhuiguangHelper.Instance.OnIconClick("oreCenter", false);
            }
            else
            {
                DialogStateManager.Instance.OpenDialog<DlgZgAdGiftDescState>();
            }
        }
    }
}
