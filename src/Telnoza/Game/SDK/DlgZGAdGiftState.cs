/*
 * Dialog state for the gift list. OnEnter receives a DlgData. A null or empty list closes the
 * state at once and runs the callback. Otherwise it sets up the controller, records a show event
 * with the count and source, and subscribes to ADZhuiguangClicked. Each click increments
 * actionCount and resets UserZGNoActionCount; closing with no clicks increments
 * UserZGNoActionCount instead. Every close through "DlgClose" runs the stored callback.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Torvator;
using uframework;
using UnityEngine;

namespace Telnoza.Game.SDK
{
	public class DlgZGAdGiftState : DialogStateBase<DlgZGAdGiftUIController>
	{
		/// <summary>
		/// Bundles the entries, the callback to run when the dialog closes and a source label that
		/// is recorded as "where".
		/// </summary>
		public class DlgData
		{
			public List<IconAdInfo> data;
			public CommonCallback callback;
			public string from;
			
			public DlgData(List<IconAdInfo> data, CommonCallback callback, string from)
			{
				this.data = data;
				this.callback = callback;
				this.from = from;
			}
		}
		public override string PrefabPath { get { return "Prefabs/Dialogs/DlgZGAdGift"; } }

		private CommonCallback closeCallback;
		/// <summary>
		/// Counts ADZhuiguangClicked events received while this state is subscribed.
		/// </summary>
		private int actionCount;

		public override void OnEnter(object data = null)
		{
			base.OnEnter(data);
			DlgData dlgData = (DlgData)data;
			closeCallback = dlgData.callback;
			// The empty path returns before the controller is set up and before the listener is
			// added, so OnExit's removal finds nothing to remove.
			if (dlgData.data == null || dlgData.data.Count <= 0)
			{
				ChangeState(null);
				closeCallback?.Invoke();
				return;
			}
			
			DialogController.InitUI();
			DialogController.SetData(dlgData.data, closeCallback);
			
			Dictionary<string, object> map = new Dictionary<string, object>();
			map.Add("count", dlgData.data.Count);
			map.Add("where", dlgData.from);
			UBase.Instance.Usage.Record("v_count_surprisedGiftPopShow", map);
			
			
			// Paired with the removal in OnExit, so clicks count only while this dialog is active.
			EventManager.Instance.AddEventListener(EventDefine.ADZhuiguangClicked, OnAppItemClicked);
		}

		public override void OnExit()
		{
			base.OnExit();
			EventManager.Instance.RemoveEventListener(EventDefine.ADZhuiguangClicked, OnAppItemClicked);
		}

		private void OnAppItemClicked(object sender, System.EventArgs e)
		{
			// Only events that carry ObjArgs count as clicks.
			if (e is ObjArgs)
			{
				actionCount++;
				TSingleton<UserInfoManager>.Instance.UserZGNoActionCount = 0;
			}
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
					// A close with no clicks adds one; e.g. two dialogs closed in turn without any
					// click raise the count by 2.
					if (actionCount <= 0)
					{
						TSingleton<UserInfoManager>.Instance.UserZGNoActionCount += 1;
					}
					this.ChangeState(null);
					closeCallback?.Invoke();
					break;
				default:
					UnityEngine.Debug.LogWarning("==> " + action + "  not exist in current dialog");
					return false;
			}

			return true;
		}
	}
}
