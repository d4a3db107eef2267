/*
 * Newer login prompt state. It logs its display and, on confirm, checks the agreement box on its
 * controller before starting a WeChat login; whether the box was checked is recorded in both
 * cases.
 */
using System.Collections.Generic;
using uframework;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Telnoza.Game.SDK
{
    public class DlgWxLoginNewState : DialogStateBase<DlgWxLoginNewUIController>
    {
        public override string PrefabPath => "Prefabs/Dialogs/DlgWxLoginNew";

        public override void OnEnter(object data = null)
        {
            base.OnEnter(data);
            this.DialogController.SetData();
            Torvator.UBase.Instance.Usage.Record(UsageConst.pv_loginPopShow);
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
            switch (action)
            {
                case "DlgClose":
                    ChangeState(null, null, false, false);
                    break;
                // A checked box closes the dialog and then logs in again with an existing WeChat
                // token or logs in fresh without one. An unchecked box keeps the dialog open and
                // records checkIf 0.
                case "DlgComfirm":
                    Dictionary<string, object> param = new Dictionary<string, object>();
                    if (this.DialogController.logginAgreement.CheckIsAgree())
                    {
                        param["checkIf"] = 1;
                        ChangeState(null, null, false, false);
                        if (LoginHelper.HasWechatToken())
                        {
                            TSingleton<Account>.Instance.ReLoginByWeixin(Torvator.UBase.Instance.GetToken(), "unity_warfare");
                        }
                        else
                        {
                            TSingleton<Account>.Instance.LoginByWeixin(Torvator.UBase.Instance.GetToken(), "unity_warfare");
                        }
                    }
                    else
                    {
                        param["checkIf"] = 0;
                    }
                    Torvator.UBase.Instance.Usage.Record(UsageConst.v_checkIf_setLoginPopClick, param);
                    break;
                default:
                    Debug.LogWarning("==> " + action + "  not exist in current dialog");
                    return false;

            }
            return true;
        }
    }
}
