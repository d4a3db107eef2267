/*
 * Shows the binding tip text, and on the bind button starts WeChat login only when the agreement
 * box is checked.
 */
using System.Collections.Generic;
using uframework;
using Torvator;
using UnityEngine;
using Telnoza.Game.SDK;

[RequireComponent(typeof(ScaleDialogAnimate))]
public class DlgBindWechatTipsUIController : AnimateDialogController<ScaleDialogAnimate>
{
    public override string[] actions
    {
        get
        {
            return new string[] { "DlgClose" };
        }
    }

    public UnityEngine.UI.Text text_content;

    public LogginAgreement logginAgreement;

    public void SetData(string content)
    {
        text_content.text = content;
    }

    public void BindWechat()
    {
        var dic = new Dictionary<string, object>();
        // When agreed, login starts with the current token and the dialog closes. Either way the
        // click is logged with checkIf 1 or 0, and an unagreed click leaves the dialog open.
        if (logginAgreement.CheckIsAgree())
        {
            TSingleton<Account>.Instance.LoginByWeixin(Torvator.UBase.Instance.GetToken(), "unity_warfare");
            DialogStateManager.Instance.FireAction("DlgClose");
            dic["checkIf"] = 1;
        }
        else
        {
            dic["checkIf"] = 0;
        }
        UBase.Instance.Usage.Record("v_checkIf_bringNewLoginPopClick", dic);
    }
}
