/*
 * Dialog state for the simulated ad popup: it loads the DlgAdSimulate prefab and passes its
 * AdSimulateDlgData to the controller. Only DlgClose is handled, by closing the dialog; any other
 * action is logged and returns false.
 */
using uframework;
using Torvator;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// 测试上报对应的数据
/// </summary>
public class DlgAdSimulateState : DialogStateBase<DlgAdSimulateUIController>
{
    public override string PrefabPath
    {
        get
        {
            return "Prefabs/Dialogs/DlgAdSimulate";
        }
    }
    public override void OnEnter(object data = null)
    {
        base.OnEnter(data);
        // Data of any other non-null type throws on this cast.
        DialogController.SetData((AdSimulateDlgData)data);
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
