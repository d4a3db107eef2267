/*
 * State for the newer withdraw success dialog. It passes a WithDrawSuccessData from the enter data
 * to the controller and handles only close.
 */
using uframework;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Telnoza.Game.SDK
{
    public class DlgWithDrawSuccessTipsNewState : DialogStateBase<DlgWithDrawSuccessTipsNewUIController>
    {
        public override string PrefabPath => "Prefabs/Dialogs/DlgWithDrawSuccessTipsNew";

        public override void OnEnter(object data = null)
        {
            base.OnEnter(data);
            // A null data value passes this cast, and SetData then returns without changing
            // anything.
            this.DialogController.SetData((WithDrawSuccessData)data);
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
                default:
                    Debug.LogWarning("==> " + action + "  not exist in current dialog");
                    return false;

            }
            return true;
        }
    }
}
