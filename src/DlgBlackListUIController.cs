using uframework;
using UnityEngine;

[RequireComponent(typeof(ScaleAlphaDialogAnimate))]
public class DlgBlackListUIController : AnimateDialogController<ScaleAlphaDialogAnimate>
{
    public override string[] actions
    {
        get
        {
            return new string[] { "DlgClose" };
        }
    }

    public void SetData()
    {
        
    }
}
