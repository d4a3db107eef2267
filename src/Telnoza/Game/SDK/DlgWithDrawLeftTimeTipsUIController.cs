/*
 * Shows an hours, minutes and seconds countdown, refreshed every frame from WithDrawManager's
 * remaining withdraw time; SetData is empty because Update does all the work.
 */
using uframework;
using UnityEngine.UI;
using System;
using UnityEngine;
using UnityEngine.Events;
using Torvator;

namespace Telnoza.Game.SDK
{
    [RequireComponent(typeof(ScaleDialogAnimate))]
    public class DlgWithDrawLeftTimeTipsUIController : AnimateDialogController<ScaleDialogAnimate>
    {
        #region implemented abstract members of BaseDialogController
        public override string[] actions { get { return new string[]{ "DlgClose"}; } }

        #endregion
        public Text text_hour;
        public Text text_minute;
        public Text text_second;

        void Update()
        {
            // The remaining time is rounded up to whole seconds before formatting, so 59.2 shows
            // as 60.
            string format = TimeUtils.FormatTime(Mathf.CeilToInt(TSingleton<WithDrawManager>.Instance.info.GetWithDraw30LeftTime()));
            // The formatted string must have at least three colon-separated parts, read in hour,
            // minute, second order.
            string[] timeStr = format.Split(':');
            text_hour.text = timeStr[0];
            text_minute.text = timeStr[1];
            text_second.text = timeStr[2];
        }

        public void SetData()
        {
        }
    }
}
