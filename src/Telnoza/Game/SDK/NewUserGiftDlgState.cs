/*
 * Dialog state for the new-user gift. It loads the prefab, passes the entry data to SetData, which
 * starts the gift request at once, and records a page-show event. "DlgClose" closes it by changing
 * to no state; other unhandled actions are logged and return false.
 */
using uframework;
using UnityEngine;
namespace Telnoza.Game.SDK
{
    public class NewUserGiftDlgState : uframework.DialogStateBase<NewUserGiftDlgController>
    {
        public override string PrefabPath
        {
            get { return "Prefabs/Dialogs/DlgNewUserGift"; }
        }

        public NewUserGiftDlgState()
        {

        }

        public override void OnEnter(object data = null)
        {
            base.OnEnter(data);
            DialogController.SetData(data);
            // Recorded after SetData, so the show event comes after the gift request has been
            // sent.
            Torvator.UBase.Instance.Usage.Record(UsageConst.pv_newUserGiftPageShow);
        }

        public override void OnResume(object data = null)
        {

        }

        public override void OnUpdate()
        {

        }

        public override bool OnAction(string action, object data = null)
        {
            if (base.OnAction(action, data))
            {
                return true;
            }

            if ("DlgClose" == action)
            {
                this.ChangeState(null, null, false, false);
            }
            else
            {
                Debug.LogWarning("==> " + action + "  not exist in current dialog");
                return false;
            }
            return true;
        }
    }
}
