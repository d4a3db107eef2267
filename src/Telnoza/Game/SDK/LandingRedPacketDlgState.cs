/*
 * Dialog state that loads the landing red-packet prefab and passes its entry data to the
 * controller's SetData. "DlgClose" closes it by changing to no state; other actions the base does
 * not handle are logged and return false.
 */
using uframework;
using UnityEngine;
namespace Telnoza.Game.SDK
{
    public class LandingRedPacketDlgState : uframework.DialogStateBase<LandingRedPacketDlgController>
    {
        public override string PrefabPath
        {
            get { return "Prefabs/Dialogs/DlgLandingRedPacket"; }
        }

        public LandingRedPacketDlgState()
        {

        }

        public override void OnEnter(object data = null)
        {
            base.OnEnter(data);
            // The data goes through unchanged, so callers must pass a DlgData for SetData's cast.
            DialogController.SetData(data);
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
