/*
 * A dialog that shows a withdraw success tip; its flag for the next 30 withdraw arrives as the
 * enter data. Close is the only action it handles.
 */
using uframework;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Telnoza.Game.SDK
{
    public class DlgWithDrawSuccessTipState : DialogStateBase<DlgWithDrawSuccessTipUIController>
    {
        public override string PrefabPath => "Prefabs/Dialogs/DlgWithDrawSuccessTip";

        public override void OnEnter(object data = null)
        {
            base.OnEnter(data);
            // Unboxing to bool means this dialog must be opened with a bool. Null throws a
            // NullReferenceException.
            this.DialogController.SetData((bool)data);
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
