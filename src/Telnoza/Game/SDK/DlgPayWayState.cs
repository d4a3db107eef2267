/*
 * Runs the dialog state for choosing a payout channel. Entering hands its data to the controller's
 * ShowView, which requires a PayInfo (any other type fails the cast). Closing leaves the state
 * first, then logs the close event.
 */
namespace Telnoza.Game.SDK
{
    using uframework;

    public class DlgPayWayState : DialogStateBase<DlgPayWayUIController>
    {
        public override string PrefabPath { get { return "Prefabs/Dialogs/DlgPayWay"; } }

        public override void OnEnter(object data = null)
        {
            base.OnEnter(data);
            DialogController.ShowView((PayInfo) data);
        }

        public override void OnResume(object data = null)
        {
        }

        public override void OnUpdate()
        {
        }

        /// <summary>
        /// Every action reports as handled by returning true; only "DlgClose" has an effect.
        /// </summary>
        public override bool OnAction(string action, object data = null)
        {
            if (action == "DlgClose")
            {
                ChangeState(null);
                DialogController.RecordCloseView();
            }

            return true;
        }
    }
}
