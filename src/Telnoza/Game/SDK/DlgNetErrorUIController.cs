/*
 * Fills the network error dialog with its message and code, wires its close, feedback and Q&A
 * buttons, and records that the popup was shown, along with the code and whether the error is
 * local.
 */
using uframework;
using UnityEngine.UI;
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using Torvator;

namespace Telnoza.Game.SDK
{
    [RequireComponent(typeof(ScaleDialogAnimate))]
    public class DlgNetErrorUIController : AnimateDialogController<ScaleDialogAnimate>
    {
        #region implemented abstract members of BaseDialogController
        public override string[] actions { get { return new string[]{ "DlgClose"}; } }

        #endregion

        public Text TxtContent;

        public Button BtnFeedback;

        public Button BtnQA;
        
        public Button BtnClose;

        public void SetData(NetErrorData data)
        {
            // The message comes first, with the code on a smaller second line. Two-character
            // backslash-n sequences anywhere in the text become real line breaks.
            TxtContent.text = string.Format("{0}\n<size=30><color=#010101>(错误码:{1})</color></size>",data.message,data.errorCode).Replace("\\n","\n");
            // Each button's listeners are cleared before one is added, so repeated SetData calls
            // do not stack handlers.
            BtnClose.onClick.RemoveAllListeners();
            BtnClose.onClick.AddListener(OnCloseClick);
            
            BtnFeedback.onClick.RemoveAllListeners();
            BtnFeedback.onClick.AddListener(OnFeedbackClick);

            BtnQA.onClick.RemoveAllListeners();
            BtnQA.onClick.AddListener(OnQAClick);
            var eventAttrs = new System.Collections.Generic.Dictionary<string, object>();
            eventAttrs["errorcode"] = data.errorCode;
            eventAttrs["isLocal"] = data.isLocal;
            UBase.Instance.Usage.Record("v_errorcode_errorcodePopShow", eventAttrs);
        }

        private void OnQAClick()
        {
            // The Q&A address comes from WithDrawManager's apiUrl; the click is recorded after the
            // URL is opened.
            TSingleton<RouterMangager>.Instance.OpenURL(TSingleton<WithDrawManager>.Instance.apiUrl.GetQandAUrl());
            UBase.Instance.Usage.Record("pv_errorcodeQAClick");
        }

        private void OnFeedbackClick()
        {
            TSingleton<RouterMangager>.Instance.JumpToMail (TextConst.FEED_BACK_EMAIL, TextConst.GetFeedbackSubject(), TextConst.GetFeedBackBody());
            UBase.Instance.Usage.Record("pv_errorcodeFeedbackClick");
        }

        private void OnCloseClick()
        {
            // Fires DlgClose, the action DlgNetErrorState.OnAction handles by changing the state
            // to null.
            DialogStateManager.Instance.FireAction("DlgClose");
        }
    }
}
