/*
 * Runs the network error dialog. OnEnter casts the payload to NetErrorData and passes it on, and
 * the controller reads its fields, so a NetErrorData must be supplied. OnAction handles only
 * DlgClose, by changing the state to null; other actions log a warning and return false.
 */
using UnityEngine;
using uframework;

namespace Telnoza.Game.SDK
{
    public class DlgNetErrorState : DialogStateBase<DlgNetErrorUIController>
    {
        #region implemented abstract members of ScriptableStateBase

        public override string PrefabPath { get { return "Prefabs/Dialogs/DlgNetError"; } }

        public override void OnEnter(object data = null)
        {
            base.OnEnter(data);
            DialogController.SetData((NetErrorData)data);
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
            switch(action)
            {
                case "DlgClose":
                    ChangeState(null);
                    break;
                default:
                    Debug.LogWarning("==> " + action + "  not exist in current dialog");
                    return false;
            }
            return true;
        }

        #endregion
    }
}
