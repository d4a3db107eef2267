/*
 * Dialog state for a description popup. OnEnter starts the controller's animation through SetData
 * and records a page-view event. "DlgClose" leaves the state, and any other action is logged and
 * returns false.
 */
using Torvator;
using uframework;

namespace Telnoza.Game.SDK
{
	public class DlgZgAdGiftDescState : DialogStateBase<DlgZgAdGiftDescUIController>
	{
		public override string PrefabPath { get { return "Prefabs/Dialogs/DlgZgAdGiftDesc"; } }

		public override void OnEnter(object data = null)
		{
			base.OnEnter(data);
			// SetData takes no argument, so the data given to OnEnter reaches only the base class.
			DialogController.SetData();
			UBase.Instance.Usage.Record(UsageConst.pv_fakeSurprisedGiftShow);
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
					this.ChangeState(null);
					break;
				default:
					UnityEngine.Debug.LogWarning("==> " + action + "  not exist in current dialog");
					return false;
			}

			return true;
		}
	}
}
