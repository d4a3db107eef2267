/*
 * Runs the more-red-coin dialog. OnEnter runs the base entry, passes the data to the controller as
 * Goods and records a show event. A non-Goods payload makes the cast throw, while null passes
 * through and hides the coin section. OnAction handles only DlgClose, by changing the state to
 * null.
 */
using UnityEngine;
using uframework;
using Torvator;

namespace Telnoza.Game.SDK
{
    public class DlgMoreRedCoinState : DialogStateBase<DlgMoreRedCoinUIController>
    {
        #region implemented abstract members of ScriptableStateBase

        public override string PrefabPath { get { return "Prefabs/Dialogs/DlgMoreRedCoin"; } }

        public override void OnEnter(object data = null)
        {
            base.OnEnter(data);
            DialogController.SetData((Goods)data);
            UBase.Instance.Usage.Record(UsageConst.pv_moreRedCoinPopShow);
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
