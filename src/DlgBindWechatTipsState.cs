/*
 * Dialog state for the WeChat binding tip: it loads the DlgBindWechatTips prefab, passes the
 * message string to the controller and logs a page-view event each time it opens. Only DlgClose is
 * handled; other actions are logged and return false.
 */
using uframework;
using Torvator;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// 绑定微信，领取提现卷的弹窗 
/// </summary>
public class DlgBindWechatTipsState : DialogStateBase<DlgBindWechatTipsUIController>
{
    public override string PrefabPath
    {
        get
        {
            return "Prefabs/Dialogs/DlgBindWechatTips";
        }
    }
    public override void OnEnter(object data = null)
    {
        base.OnEnter(data);
        // Data must be a string or null; any other type throws on the cast.
        DialogController.SetData((string)data);
        UBase.Instance.Usage.Record("pv_bringNewLoginPopShow");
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
            case DialogAction.DlgClose:
                ChangeState(null);
                break;


            default:
                Debug.LogWarning("==> " + action + "  not exist in current dialog");
                return false;
        }
        return true;
    }

}
