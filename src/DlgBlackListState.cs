/*
 * Blocking dialog for blacklisted users. It attaches to the scene's WelcomeCanvas instead of
 * spawning its own canvas, and both close and cancel quit the app. Confirm opens a feedback mail
 * and leaves the dialog open.
 */
using uframework;
using Torvator;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using Telnoza.Game.SDK;

public class DlgBlackListState : DialogStateBase<DlgBlackListUIController>
{
    private Canvas Parent;
    public override string PrefabPath
    {
        get
        {
            return "Prefabs/Dialogs/DlgBlackList";
        }
    }
    public override bool DontSpawnCavans
    {
        get
        {
            return true;
        }
    }

    public override void SetBelongCavans(Canvas canvas)
    {
        // Ignores the given canvas and uses the scene object named WelcomeCanvas, tagging it as a
        // special dialog; GameObject.Find returns null when no such object exists, so the scene
        // must contain it.
        Parent = GameObject.Find("WelcomeCanvas").GetComponent<Canvas>();
        Parent.tag = ResTag.SpecialDialog;
        belongCanvas = Parent;
    }


    /// <summary>
    /// Always reports that this dialog blocks others.
    /// </summary>
    public override bool IsBlockOther()
    {
        return true;
    }

    public override void OnEnter(object data = null)
    {
        base.OnEnter(data);
        DialogController.SetData();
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
        // Close and cancel both quit the application; confirm opens a mail to the feedback address
        // with the prepared subject and body.
        switch (action)
        {
            case DialogAction.DlgClose:
                Application.Quit();
                break;
            case DialogAction.DlgComfirm:
                TSingleton<RouterMangager>.Instance.JumpToMail(
                    TextConst.FEED_BACK_EMAIL,
                    TextConst.GetFeedbackSubject(),
                    TextConst.GetFeedBackBody());
                break;
            case DialogAction.DlgCancle:
                Application.Quit();
                break;
            default:
                Debug.LogWarning("==> " + action + "  not exist in current dialog");
                return false;
        }
        return true;
    }

}
