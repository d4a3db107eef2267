/*
 * Opens a one-time new-user gift by starting a server task as soon as the dialog is set up.
 * SetData resets the view to its opening state, calls OnGetClick directly and starts a coroutine
 * that animates the opening text while that text is active. On success the task switches the
 * button to a close action and shows the reward a second later; on failure it closes the dialog.
 * IsOpening and HasOpened stop a second request.
 */
using UnityEngine;
using UnityEngine.UI;
using uframework;
using System.Collections;

namespace Telnoza.Game.SDK
{
    [RequireComponent(typeof(ScaleDialogAnimate))]
    public class NewUserGiftDlgController : AnimateDialogController<ScaleDialogAnimate>
    {
        public GameObject GoTitle;
        public Button BtnGet;
        public Text TxtGet;
        public Text TxtReward;
        public Text TxtOpening;
        QueryCoinResult CoinInfo;
        bool IsOpening;
        bool HasOpened;

        public override string[] actions
        {
            get
            {
                return new string[]
                {
                    "DlgClose"
                };
            }
        }


        public void SetData(object data = null)
        {
            GoTitle.SetActive(true);
            TxtReward.gameObject.SetActive(false);
            // State 0 binds OnGetClick, but OnGetClick moves to state 2 at once, so the open
            // button does not show on this path.
            UpdateButtonState(0);
            OnGetClick();
            StartCoroutine(RefreshLoading());
        }

        /// <summary>
        /// Writes ".", "..", "...", then "" every half second, since dot resets once it passes 3
        /// characters. The loop ends when TxtOpening goes inactive, which state 1 does.
        /// </summary>
        IEnumerator RefreshLoading()
        {
            string dot = "";
            while (TxtOpening.gameObject.activeInHierarchy)
            {
                dot += ".";
                if (dot.Length > 3)
                    dot = "";

                yield return new WaitForSeconds(0.5f);
                TxtOpening.text = "开启中" + dot;
            }
        }

        /// <summary>
        /// State 0 waits to open, 1 shows the close button after success, and 2 hides the button
        /// during the request; any other value changes nothing.
        /// </summary>
        private void UpdateButtonState(int state)
        {
            if (state == 0)
            {
                BtnGet.onClick.RemoveAllListeners();
                BtnGet.onClick.AddListener(OnGetClick);
                TxtGet.text = "开启";
                BtnGet.gameObject.SetActive(false);
                TxtOpening.gameObject.SetActive(true);
            }
            else if (state == 1)
            {
                BtnGet.onClick.RemoveAllListeners();
                BtnGet.onClick.AddListener(OnCloseClick);
                TxtGet.text = "收下";
                BtnGet.gameObject.SetActive(true);
                TxtOpening.gameObject.SetActive(false);
            }
            else if (state == 2)
            {
                BtnGet.onClick.RemoveAllListeners();
                TxtGet.text = "开启中...";
                BtnGet.gameObject.SetActive(false);
            }
        }

        public void OnCloseClick()
        {
            DialogStateManager.Instance.FireAction("DlgClose");
            Torvator.UBase.Instance.Usage.Record(UsageConst.pv_newUserGiftPageClose);
        }

        public void OnGetClick()
        {
            // Either flag returns early, so more clicks or SetData calls after the first do not
            // repeat the task.
            if (IsOpening || HasOpened)
                return;
            GoTitle.SetActive(false);
            UpdateButtonState(2);
            IsOpening = true;
            // On success the result is kept in CoinInfo and the reward text is shown after 1
            // second. On error only IsOpening is cleared, HasOpened stays false, and the dialog
            // closes.
            TSingleton<WithDrawManager>.Instance.action.DoTask(1, "first_login", "other", (DoTaskResult data) =>
            {
                IsOpening = false;
                HasOpened = true;
                CoinInfo = data;
                UpdateButtonState(1);
                Invoke("ShowRewardNum", 1f);
                Torvator.UBase.Instance.Usage.Record(UsageConst.pv_NewGuideDone7);
            },(int errorcode) =>
            {
                IsOpening = false;
                OnCloseClick();
            },false);
        }

        /// <summary>
        /// Only the first entry of other_task_list is shown; if that list is null or empty, the
        /// reward text stays as the prefab set it.
        /// </summary>
        private void ShowRewardNum()
        {
            TxtReward.gameObject.SetActive(true);
            if (CoinInfo != null && CoinInfo.other_task_list != null && CoinInfo.other_task_list.Count > 0)
            {
                TxtReward.text = CoinInfo.other_task_list[0].reward_num.ToString();
            }
        }
    }
}
