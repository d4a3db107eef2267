/*
 * View for the success tip. It toggles the next-30 image, shows the total withdrawn in yuan, and
 * can close both itself and the main withdraw dialog.
 */
using uframework;
using UnityEngine;
using UnityEngine.UI;

namespace Telnoza.Game.SDK
{
    [RequireComponent(typeof(ScaleDialogAnimate))]
    public class DlgWithDrawSuccessTipUIController : AnimateDialogController<ScaleDialogAnimate>
    {
        public override string[] actions => new string[] {
            "DlgClose",
        };
        public Text text_content;
        public Text text_total;
        public Image img_next_30;
        public RectTransform rect;
        public void SetData(bool isNext30)
        {
            this.img_next_30.gameObject.SetActive(isNext30);
            LayoutRebuilder.ForceRebuildLayoutImmediate(rect);
            // The total is divided by 100 before it is shown, so 1230 shows as 12.3.
            text_total.text = string.Format("已累计提现<color=#ff3709>{0}</color>元", TSingleton<WithDrawManager>.Instance.info.GetWithDrawTotalAmount()/100f);
        }

        /// <summary>
        /// Fires close for this dialog, then closes the main withdraw dialog as well.
        /// </summary>
        public void GoMain()
        {
            DialogStateManager.Instance.FireAction("DlgClose");
            DialogStateManager.Instance.CloseDialog<DlgWithDrawNewState>();
        }
    }
}
