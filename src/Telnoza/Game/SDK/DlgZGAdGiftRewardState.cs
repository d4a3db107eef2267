/*
 * Dialog state for a single gift popup. It loads the prefab, passes the IconAdInfo to the
 * controller and records a show event whose name depends on the entry's mediaType. "DlgClose"
 * leaves the state, and any other action is logged and reported as unhandled.
 */
using System.Collections.Generic;
using Torvator;
using uframework;

namespace Telnoza.Game.SDK
{
	public class DlgZGAdGiftRewardState : DialogStateBase<DlgZGAdGiftRewardUIController>
	{
		public override string PrefabPath { get { return "Prefabs/Dialogs/DlgZGAdGiftReward"; } }

		public override void OnEnter(object data = null)
		{
			base.OnEnter(data);
			// The data must be a non-null IconAdInfo, because info.packageName is read a few lines
			// later.
			IconAdInfo info = (IconAdInfo)data;
			DialogController.SetData(info);
			
			Dictionary<string, object> map = new Dictionary<string, object>();
			map.Add("appName", info.packageName);
			// mediaType 0 records the guide-show event, and every other value records the
			// award-show event.
			if (info.mediaType == 0)
			{
				UBase.Instance.Usage.Record("v_appName_surprisedGiftGuidePopShow", map);
			}
			else
			{
				UBase.Instance.Usage.Record("v_appName_surprisedGiftAwardPopShow", map);
			}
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
				// Returning false tells the caller that this dialog does not handle the action.
				default:
					UnityEngine.Debug.LogWarning("==> " + action + "  not exist in current dialog");
					return false;
			}

			return true;
		}
	}
}
