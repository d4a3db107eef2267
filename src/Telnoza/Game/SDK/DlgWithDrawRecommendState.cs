/*
 * A small guide dialog that logs its display and, on confirm, closes itself and opens the main
 * withdraw dialog. Its optional title arrives as the enter data.
 */
using uframework;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Telnoza.Game.SDK
{
    public class DlgWithDrawRecommendState : DialogStateBase<DlgWithDrawRecommendUIController>
    {
        public override string PrefabPath => "Prefabs/Dialogs/DlgWithDrawRecommend";

        public override void OnEnter(object data = null)
        {
            base.OnEnter(data);
            // The data is cast to string. Null passes through and keeps the prefab text; any other
            // type throws.
            this.DialogController.SetData((string)data);
            Torvator.UBase.Instance.Usage.Record(UsageConst.pv_withdrawGuidePopShow);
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
                // The guide closes first and the withdraw dialog opens after it.
                case "DlgComfirm":
                    Torvator.UBase.Instance.Usage.Record(UsageConst.pv_withdrawGuidePopGoClick);
                    ChangeState(null, null, false, false);
                    DialogStateManager.Instance.OpenDialog<DlgWithDrawNewState>();
                    break;
                default:
                    Debug.LogWarning("==> " + action + "  not exist in current dialog");
                    return false;

            }
            return true;
        }
    }
}
