/*
 * Shows the result of a withdraw: the amount, an optional description, the running total, and
 * buttons that depend on where the withdraw came from. The data class carries these values in. The
 * controller also shows a native ad after the enter animation, and its two buttons close the
 * dialog and send usage events, one of them opening the coupon center.
 */
using System;
using System.Collections.Generic;
using uframework;
using UnityEngine;
using UnityEngine.UI;

namespace Telnoza.Game.SDK
{
    /// <summary>
    /// Amount values are in hundredths of a yuan and are divided by 100 for display.
    /// </summary>
    [Serializable]
    public class WithDrawSuccessData
    {
        public int amount;
        public Goods nextGoods;
        public string desc;
        public bool isFromInvite;
        public WithDrawSuccessData(int amount,string desc="",bool isFromInvite=false, Goods nextGoods=null)
        {
            this.amount =amount;
            this.nextGoods = nextGoods;
            this.desc = desc;
            this.isFromInvite = isFromInvite;
        }
    }
    [RequireComponent(typeof(ScaleDialogAnimate))]
    public class DlgWithDrawSuccessTipsNewUIController : BaseMistouchNativeAdDlgController<ScaleDialogAnimate>
    {
        public override string[] actions => new string[]
        {
            "DlgClose",
        };

        public Text txtNum;
        public Text txtNextGoods;
        public Text txtBtn;
        public Text txtDesc;
        public Text txtTotal;
        public GameObject btnConfirm;
        public GameObject btnContinue;
        public GameObject btnGetQuan;

        /// <summary>
        /// An empty desc keeps the prefab description. An invite withdraw shows only the confirm
        /// button, while any other withdraw shows the continue and coupon buttons instead.
        /// </summary>
        public void SetData(WithDrawSuccessData data)
        {
            if (data == null)
            {
                return;
            }
            this.txtNum.text = string.Format("{0}元", data.amount / 100f);
            if (!string.IsNullOrEmpty(data.desc))
            {
                this.txtDesc.text = data.desc;
            }
            this.txtTotal.text = string.Format("已累计提现<color=#ff3709>{0}</color>元", TSingleton<WithDrawManager>.Instance.info.GetWithDrawTotalAmount()/100f);
            this.btnConfirm.SetActive(data.isFromInvite);
            this.btnContinue.SetActive(!data.isFromInvite);
            this.btnGetQuan.SetActive(!data.isFromInvite);
        }


        protected override void OnEnterAnimComplete()
        {
            base.OnEnterAnimComplete();
            ShowNativeAd(true);
        }
        public override string GetNativeAdName()
        {
            return "AdWithDrawSuccuss";
        }
        public override float GetChangeY()
        {
            return 133f;
        }


        /// <summary>
        /// Closes this dialog before opening the coupon center with source "withdraw_success", then
        /// records the open and the "ore" continue choice.
        /// </summary>
        public void OnEarnOreClick()
        {
            DialogStateManager.Instance.FireAction("DlgClose");
            DialogStateManager.Instance.OpenDialog<DlgCouponCenterState>(new CouponCenterData("withdraw_success", null));
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("way", "withdraw_success");
            Torvator.UBase.Instance.Usage.Record("v_way_getOreEverydayPopShow", param);

            Dictionary<string, object> param2 = new Dictionary<string, object>();
            param2.Add("continue", "ore");
            Torvator.UBase.Instance.Usage.Record(UsageConst.v_continue_withdrawSuccessClick, param2);
        }

        /// <summary>
        /// Closes the dialog and records the "continue" choice.
        /// </summary>
        public void OnContinueClick()
        {
            DialogStateManager.Instance.FireAction("DlgClose");
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("continue", "continue");
            Torvator.UBase.Instance.Usage.Record(UsageConst.v_continue_withdrawSuccessClick, param);
        }
    }
}
