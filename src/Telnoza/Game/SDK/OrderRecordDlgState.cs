/*
 * Dialog state for the withdrawal record list. Entering ignores its data, requests the records and
 * passes result.orders to the controller when they arrive. "DlgClose" closes it by changing to no
 * state, and any other unhandled action is logged.
 */
using uframework;
using UnityEngine;
using Newtonsoft.Json;
namespace Telnoza.Game.SDK
{
    public class OrderRecordDlgState : uframework.DialogStateBase<OrderRecordDlgController>
    {
        public override string PrefabPath
        {
            get { return "Prefabs/Dialogs/DlgOrderRecord"; }
        }

        public OrderRecordDlgState()
        {

        }

        public override void OnEnter(object data = null)
        {
            base.OnEnter(null);

            // The list fills only on success. The error callback is empty, so on failure the
            // dialog stays open with neither rows nor the empty tip. The show event is recorded at
            // once, before any reply.
            TSingleton<WithDrawManager>.Instance.info.GetWithDrawRecord((OrderQueryResult result) =>
            {
                DialogController.SetData(result.orders);
            }, (int errorcode) =>
            {

            });
            Torvator.UBase.Instance.Usage.Record(UsageConst.pv_welfareCenterRecordAcceptShow);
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
