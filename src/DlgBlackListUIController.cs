/*
 * Controller for the blacklist dialog; it declares only DlgClose and takes no data.
 */
using uframework;
using UnityEngine;

[RequireComponent(typeof(ScaleDialogAnimate))]
public class DlgBlackListUIController : AnimateDialogController<ScaleDialogAnimate>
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
