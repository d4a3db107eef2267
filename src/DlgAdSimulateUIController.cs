/*
 * Shows a short message, then closes the dialog after two seconds and runs the caller's callback.
 */
using uframework;
using UnityEngine;
using Telnoza.Game.SDK;

public class AdSimulateDlgData
{
    public string content;
    public CommonCallback callback;

    public AdSimulateDlgData(string content,CommonCallback callback)
    {
        this.content = content;
        this.callback = callback;
    }
}

[RequireComponent(typeof(ScaleDialogAnimate))]
public class DlgAdSimulateUIController : AnimateDialogController<ScaleDialogAnimate>
{
    public UnityEngine.UI.Text text_content;
    public AdSimulateDlgData _data;
    public override string[] actions
    {
        get
        {
            return new string[] { "DlgClose" };
        }
    }

    public void SetData(AdSimulateDlgData data)
    {
        _data = data;
        text_content.text = _data.content;
        // Invoke finds CloseSelf by its name string, so renaming the method stops the automatic
        // close.
        Invoke("CloseSelf", 2f);
    }

    public void CloseSelf()
    {
        // The dialog is closed before the callback runs; a null callback is skipped.
        DialogStateManager.Instance.CloseDialog<DlgAdSimulateState>();

        if (_data.callback != null)
        {
            _data.callback();
        }
    }
}
