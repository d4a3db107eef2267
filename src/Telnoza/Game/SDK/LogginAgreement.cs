/*
 * Drives a consent checkbox with two document links. The checked state is simply whether go_check
 * is active. ClickCheck flips it and reports the new value through checkCallBack. CheckIsAgree
 * returns that state and, when it is false, also shows a toast and shakes the panel, so callers
 * can gate an action with one call.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using uframework;
using static Telnoza.Game.SDK.WithDrawConst;

namespace Telnoza.Game.SDK
{
    public class LogginAgreement : MonoBehaviour
    {
        public Button btn_privacy;
        public Button btn_agree;
        public Button btn_check;
        public GameObject go_check;
        public BoolCallBack checkCallBack;
        void Awake()
        {
            this.btn_privacy.onClick.RemoveAllListeners();
            this.btn_privacy.onClick.AddListener(ClickPrivacy);
            this.btn_agree.onClick.RemoveAllListeners();
            this.btn_agree.onClick.AddListener(ClickAgree);
            this.btn_check.onClick.RemoveAllListeners();
            this.btn_check.onClick.AddListener(ClickCheck);
        }

        /// <summary>
        /// 检查协议勾选情况
        /// </summary>
        /// <returns></returns>
        public bool CheckIsAgree()
        {
            if (IsAgreed())
            {
                return true;
            }
            else
            {
                ShowTips();
                return false;
            }
        }

        /// <summary>
        /// 协议弹窗提示，震感
        /// </summary>
        void ShowTips()
        {
            ToastUtils.Instance.Show("请先勾选同意《隐私政策》与《用户协议》");
            // Killing running tweens first stops repeated taps from stacking shakes or drifting
            // the panel.
            transform.DOKill();
            // Shakes horizontally by up to 20 units for one second.
            transform.DOShakePosition(1f, new Vector3(20f, 0f,0f), 10, 90, false, true);

        }

        bool IsAgreed() 
        {
            // Uses activeInHierarchy, so the box reads as unchecked whenever a parent is inactive.
            return go_check.activeInHierarchy; 
        }

        #region Btn Event
        public void ClickCheck()
        {
            go_check.SetActive(!go_check.activeInHierarchy);
            if (checkCallBack != null)
            {
                // The callback receives the state after the toggle.
                checkCallBack(go_check.activeInHierarchy);
            }
        }
        public void ClickAgree()
        {
            TSingleton<RouterMangager>.Instance.OpenUserAgreement();
        }

        public void ClickPrivacy()
        {
            TSingleton<RouterMangager>.Instance.OpenPrivacyPolicy();
        }
        #endregion
    }
}
