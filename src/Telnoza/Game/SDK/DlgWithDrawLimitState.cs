/*
 * Runs the withdraw limit dialog. OnEnter runs the base entry, calls the controller's empty
 * SetData and records the pv_bringNewUpperLimitShow event. OnAction handles only DlgClose, by
 * changing the state to null; any other action logs a warning and returns false.
 */
using UnityEngine;
using uframework;
using Torvator;

namespace Telnoza.Game.SDK
{
    public class DlgWithDrawLimitState : DialogStateBase<DlgWithDrawLimitUIController>
    {
        #region implemented abstract members of DialogStateBase
        public override string PrefabPath { get { return "Prefabs/Dialogs/DlgWithDrawLimit"; } }

        public override void OnEnter(object data = null)
        {
            base.OnEnter(data);
            DialogController.SetData();
            UBase.Instance.Usage.Record("pv_bringNewUpperLimitShow");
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
