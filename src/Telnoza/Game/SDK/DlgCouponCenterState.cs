/*
 * Opens the coupon center dialog: it fills in missing entry data, passes it to the controller and
 * records a show event. OnEnter puts in a default CouponCenterData when no data is passed. If that
 * data has no goods, it asks WithDrawManager for the next goods. It then runs the base entry, and
 * only after that calls DlgCouponCenterUIController.SetData. OnAction sends the close action to a
 * state change and sends two refresh actions to the controller.
 */
using UnityEngine;
using uframework;
using System.Collections.Generic;
using Torvator;

namespace Telnoza.Game.SDK
{
    public class DlgCouponCenterState : DialogStateBase<DlgCouponCenterUIController>
    {
        #region implemented abstract members of ScriptableStateBase

        public override string PrefabPath { get { return "Prefabs/Dialogs/DlgCouponCenter"; } }

        public override void OnEnter(object data = null)
        {
            // A null payload becomes a CouponCenterData with no goods, so the cast below never
            // receives null.
            if(data == null)
            {
                data = new CouponCenterData("unknow",null);
            }
            CouponCenterData _data = (CouponCenterData)data;
            if(_data.goods == null)
            {
                // Goods can still be null after this if the manager returns none; the usage event
                // then leaves out the money key.
                _data.goods = TSingleton<WithDrawManager>.Instance.info.GetNextGoods();
            }
            base.OnEnter(_data);
            DialogController.SetData(_data);
            // This static flag is set every time the dialog is entered, and nothing in this state
            // clears it.
            AdZhuiguangHelper.AdZgAutoPopupUnlock = true;

            Dictionary<string,object> eventData = new Dictionary<string,object>();
            if (_data.goods != null) 
            {
                eventData.Add ("money",_data.goods.id);
            }
            eventData.Add("where",_data.from);
            // authentication is sent as the string 1 or 0, depending on HasVerifiedCloud.
            eventData.Add("authentication",TSingleton<UserInfoManager>.Instance.HasVerifiedCloud ? "1" : "0");
            UBase.Instance.Usage.Record(UsageConst.v_money_oreCenterPopShow,eventData);
        }

        public override void OnExit()
        {
            base.OnExit();
        }

        public override void OnResume(object data = null)
        {
        }

        public override void OnUpdate()
        {
        }

        public override bool OnAction(string action, object data = null)
        {
            switch(action)
            {
                case "DlgClose":
                    ChangeState(null);
                    break;
                case "UPDATE_ZG_MORE_INFO":
                    // data must be a boxed bool here; any other payload makes the cast throw.
                    DialogController.OnMoreInfoUpdate((bool)data);
                    break;
                case "UPDATE_VERIFY":
                    DialogController.UpdateVerifyStatus();
                    break;
                default:
                    // Unknown actions log a warning and return false, which tells the caller the
                    // action was not handled.
                    Debug.LogWarning("==> " + action + "  not exist in current dialog");
                    return false;
            }
            return true;
        }

        #endregion
    }
}
