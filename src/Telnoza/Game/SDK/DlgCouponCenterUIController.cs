/*
 * Drives the coupon center dialog. SetData stores the goods and video list from the state, shows
 * or hides the withdraw section, wires the buttons and subscribes to UPDATE_COUPON; OnPreDestroy
 * removes that subscription. OnCouponUpdate redraws the coupon progress text and fill bar from
 * WithDrawManager whenever the event fires. UpdateVideo reuses or instantiates list items under
 * videoListRect, sizes the video panel by the number of visible items and forces layout rebuilds
 * so the scroll content follows. OnMoreInfoUpdate resizes the goLihe1 block and rebuilds layout in
 * the same way.
 */
using uframework;
using UnityEngine.UI;
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using Torvator;
using DG.Tweening;

namespace Telnoza.Game.SDK
{
    [RequireComponent(typeof(ScaleDialogAnimate))]
    public class DlgCouponCenterUIController : AnimateDialogController<ScaleDialogAnimate>
    {
        #region implemented abstract members of BaseDialogController

        public GameObject goWithDraw;
        public GameObject goTaskWall;

        public GameObject goLihe1;
        public GameObject goLihe2;

        public GameObject goCashGame;
        public GameObject goVerify;
        public GameObject goVideo;

        public Button  btnFeedback;

        public Text txtCurWithDrawNum;
        public Text txtCurWithDrawOre;

        public Text txtCurWithDrawProgress;
        public Text txtCurWithDrawOreNum;
        public Image imgProgress;
        public Button btnWithDraw;

        public RectTransform scrollContentRect;
        public RectTransform videoRect;
        public RectTransform videoContentRect;
        public RectTransform videoListRect;
        public Sprite defaultIcon;

        /// <summary>
        /// Goods from the last SetData. When null, the withdraw section is hidden and
        /// OnCouponUpdate and OnWithDrawClick return at once.
        /// </summary>
        private Goods mGoods;
        /// <summary>
        /// Video entries from SetData; UpdateVideo replaces a null or empty list with a single
        /// default entry.
        /// </summary>
        private List<CouponVideoData> mVideoDatas;
        public bool hasInitTaskWall;
        public override string[] actions { get { return new string[]{ "DlgClose"}; } }

         protected override void OnPreDestroy()
        {
            base.OnPreDestroy();
            // Pairs with the AddEventListener in SetData, so the event manager drops this handler
            // when the dialog is destroyed.
            TSingleton<EventManager>.Instance.RemoveEventListener(EncourageEventDefine.UPDATE_COUPON,OnCouponUpdate);
        }
        #endregion

        public void OnMoreInfoUpdate(bool show)
        {
            if (goLihe1.activeSelf) {
                Vector2 oldSize = goLihe1.GetComponent<RectTransform> ().sizeDelta;
                // Keeps the current width and switches the height between 368 when details are
                // shown and 218 when collapsed.
                goLihe1.GetComponent<RectTransform> ().sizeDelta = new Vector2 (oldSize.x,  show ? 368 : 218);

                // Forces both layouts to update in this frame instead of waiting for the next
                // layout pass.
                LayoutRebuilder.ForceRebuildLayoutImmediate(goLihe1.GetComponent<RectTransform>());
                LayoutRebuilder.ForceRebuildLayoutImmediate(scrollContentRect);
            }
        }

        /// <summary>
        /// Has the event manager's handler signature. SetData also calls it directly with nulls,
        /// which works because sender and e are never read.
        /// </summary>
        private void OnCouponUpdate(System.Object sender,EventArgs e)
        {
            if (mGoods == null)
            {
                return;
            }
            // The current coupon count, compared against the goods' onePremise.guazi requirement.
            int progress = TSingleton<WithDrawManager>.Instance.info.GetEnergyCount();
            txtCurWithDrawProgress.text = string.Format("提现券进度：<color=#57ae01>{0}</color>/{1}",progress,mGoods.onePremise.guazi);
            txtCurWithDrawOreNum.text = string.Format("我的提现券: {0}个",progress);
            // A requirement of 0 shows a full bar instead of dividing by zero; otherwise 3 of 10
            // gives 0.3. Unity clamps fillAmount to 0..1, so counts above the requirement show a
            // full bar.
            imgProgress.fillAmount = mGoods.onePremise.guazi == 0 ? 1f : progress * 1f / mGoods.onePremise.guazi;
        }

        /// <summary>
        /// Called from the state's OnEnter each time the dialog is entered.
        /// </summary>
        public void SetData(CouponCenterData data)
        {
            mGoods = data.goods;
            mVideoDatas = data.videoDatas;

            if (mGoods != null) {
                goWithDraw.SetActive (true);
                // Listeners are cleared before one is added, so repeated SetData calls leave a
                // single click handler.
                btnWithDraw.onClick.RemoveAllListeners();
                btnWithDraw.onClick.AddListener(OnWithDrawClick);
                // amount is divided by 100 for display, so 150 shows as 1.5.
                txtCurWithDrawNum.text = string.Format ("当前可提现：<color=#ffee2b>{0}元</color>",mGoods.amount / 100f);
                txtCurWithDrawOre.text = string.Format("需消耗{0}个提现券", mGoods.onePremise.guazi);
                // Fills the progress widgets now instead of waiting for the first UPDATE_COUPON
                // event.
                OnCouponUpdate(null,null);
            }
            else 
            {
                goWithDraw.SetActive(false);
            }

            UpdateVerifyStatus();

            // After SetData, goLihe1 is always shown and goLihe2 is always hidden.
            goLihe1.SetActive(true);
            goLihe2.SetActive(false);

            UpdateVideo();

            btnFeedback.onClick.RemoveAllListeners();
            btnFeedback.onClick.AddListener(OnFeedbackClick);

            TSingleton<EventManager>.Instance.AddEventListener(EncourageEventDefine.UPDATE_COUPON,OnCouponUpdate);
        }


        /// <summary>
        /// Hides the verify block unconditionally. Called from SetData and from the state's
        /// UPDATE_VERIFY action.
        /// </summary>
        public void UpdateVerifyStatus()
        {
            goVerify.SetActive (false);
        }

        public void UpdateVideo()
        {
            // With no entries, a single default entry is built with a limit of 50; clicking it
            // closes every open dialog.
            if (mVideoDatas == null || mVideoDatas.Count <= 0) {
                mVideoDatas = new List<CouponVideoData> () {
                    new CouponVideoData ("玩游戏领提现券", "在游戏中观看任意视频，都可获得提现券", defaultIcon, () => {
                        DialogStateManager.Instance.CloseAllPresentDialog ();
                    }).SetLimit(50)
                };
            }

             // Existing children are reused by index and only missing ones are instantiated, so
             // calling this again does not duplicate items.
             int childCount = videoListRect.childCount;
            int hiddeCount = 0;
            for (int i = 0; i < mVideoDatas.Count; i++) {
                // Hidden entries still take an item slot, but they are counted here so they are
                // left out of the height.
                if (!mVideoDatas[i].show)
                {
                    hiddeCount ++;
                }
                if (childCount > i) {
                    GameObject go = videoListRect.GetChild (i).gameObject;
                    go.SetActive (mVideoDatas[i].show);
                    go.GetComponent<CouponItem>().SetData(mVideoDatas[i]);
                } else {
                    GameObject go = GameObject.Instantiate (PrefabLoader.LoadCouponCenterItem (), videoListRect);
                    CouponItem item = go.GetComponent<CouponItem>();
                    go.SetActive (mVideoDatas[i].show);
                    item.SetData (mVideoDatas[i]);
                }
            }

            // Children beyond the entry count are deactivated rather than destroyed, so a later
            // call can reuse them.
            if (childCount > mVideoDatas.Count) {
                for (int i = mVideoDatas.Count; i < childCount; i++) {
                    videoListRect.GetChild (i).gameObject.SetActive (false);
                }
            }

             // Each visible item adds 112, each gap between visible items adds 20, and 164 is
             // added once. For example, 3 visible items give 336 + 40 + 164 = 540, and 0 visible
             // items give 164.
             int centerHeight = (mVideoDatas.Count - hiddeCount) * 112 + Math.Max(0, mVideoDatas.Count - hiddeCount - 1) * 20 +  164;   
            videoContentRect.sizeDelta = new Vector2 (videoContentRect.sizeDelta.x, centerHeight);;
            videoRect.sizeDelta = new Vector2 (videoRect.sizeDelta.x, centerHeight);
            LayoutRebuilder.ForceRebuildLayoutImmediate (videoListRect);
            LayoutRebuilder.ForceRebuildLayoutImmediate (scrollContentRect);
        }

        /// <summary>
        /// Closes this dialog first. It then opens the withdraw dialog, or, if that dialog already
        /// exists, fires WithDrawInfoChange to it instead.
        /// </summary>
        private void OnWithDrawClick()
        {
            if (mGoods == null)
            {
                return;
            }
            DialogStateManager.Instance.FireAction("DlgClose");

            if (!DialogStateManager.Instance.IsDialogExist<DlgWithDrawNewState>())
            {
                DialogStateManager.Instance.OpenDialog<DlgWithDrawNewState>();
            }
            else
            {
                DialogStateManager.Instance.FireAction("WithDrawInfoChange");
            }
            UBase.Instance.Usage.Record(UsageConst.v_redCoinCashOut_oreCenterWithdrawClick);
        }


        /// <summary>
        /// Opens a mail to the feedback address, with the subject and body taken from TextConst.
        /// </summary>
        private void OnFeedbackClick()
        {
             TSingleton<RouterMangager>.Instance.JumpToMail (TextConst.FEED_BACK_EMAIL, TextConst.GetFeedbackSubject(), TextConst.GetFeedBackBody());
        }

    }
}
