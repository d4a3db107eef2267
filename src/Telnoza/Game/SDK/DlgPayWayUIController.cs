/*
 * Drives the payout-channel chooser. ShowView stores the PayInfo and loads the channel list, using
 * the copy cached on WithDrawManager or fetching and caching it. It then keeps the enabled
 * channels by name, shows the matching buttons and applies the server's default selection.
 * Choosing a channel swaps the button sprites and shows whether an account is already bound. The
 * withdraw button sends "wxpay" straight to WithDrawOld. A cloud channel with a stored identity
 * goes to UserVerify.CreateOrder; otherwise the UserVerify form opens. Each step logs an event
 * under WithdrawUtil.Withdraw_CloudPay.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using uframework;

namespace Telnoza.Game.SDK
{
    [RequireComponent(typeof(ScaleDialogAnimate))]
    public class DlgPayWayUIController : AnimateDialogController<ScaleDialogAnimate>
    {
        public Button btnChooseWeChat;
        public Button btnChooseZFB;
        public Button btnWithDraw;
        public UserVerify userVerify;
        public Text txtAccountTips;
        public Button btnSwitchAccount;
        public Sprite[] chooseBg;
        public static int WETCHAT_PAY = 1;
        public static int ZFB_PAY = 2;
        private Action<WithdrawResponse<OrderInfo>> action;
        /// <summary>
        /// Maps channel name to channel and holds only channels whose disable flag is false; it is
        /// rebuilt on every SetPlatform call.
        /// </summary>
        Dictionary<string, WithdrawPlatform> platformDatas;
        WithdrawPlatform selectedPlatform;
        /// <summary>
        /// Holds whichever of "wxpay" or "yun_wxpay" came last in the channel list, so the single
        /// WeChat button is tied to that channel.
        /// </summary>
        string wechatPlatform;
        int amount;
        PayInfo payInfo;
        UserInfo userInfo;

        public override string[] actions { get { return new[] { "DlgClose" }; } }

        public void ShowView(PayInfo payInfo)
        {
            // A null PayInfo returns early, so no channels load and no button listeners are added.
            if (payInfo == null) return;
            this.payInfo = payInfo;
            amount = payInfo.amount;
            SetPlatformDatas();
            btnChooseWeChat.onClick.AddListener(ChooseWechatPay);
            btnChooseZFB.onClick.AddListener(ChooseZFBPay);
            Dictionary<string, string> data = new Dictionary<string, string>
            {
                {"action", "pay_ways_show"}
            };
            RecordHolder.Record(WithdrawUtil.Withdraw_CloudPay, data);
        }

        public void RecordCloseView()
        {
            Dictionary<string, string> data = new Dictionary<string, string>
            {
                {"action", "pay_ways_close"}
            };
            RecordHolder.Record(WithdrawUtil.Withdraw_CloudPay, data);
        }
        void SetPlatformDatas()
        {
            var platformResponse = WithDrawManager.Instance.withDrawPlatform;
            if (platformResponse == null)
            {
                // Runs only when nothing is cached yet; the callback fills the UI first and then
                // caches the response, so later openings skip the request.
                WithdrawNetHolder.FetchWithdrawPlatformList(Torvator.UBase.Instance.GetToken(), 50, (response) =>
                {
                    SetPlatform(response.response);
                    WithDrawManager.Instance.withDrawPlatform = response.response;
                });
            }
            else
            {
                SetPlatform(platformResponse);
            }

        }

        void SetPlatform(WithdrawPlatformResponse withDrawPlatform)
        {
            List<WithdrawPlatform> platformList = withDrawPlatform.channels;
            // The user info is read before the empty-list check, so it is kept even when no
            // channels come back.
            userInfo = withDrawPlatform.user_info;
            if (platformList == null || platformList.Count == 0)
            {
                return;
            }

            platformDatas = new Dictionary<string, WithdrawPlatform>();
            foreach (var item in platformList)
            {
                if (!item.disable)
                {
                    // Channel names must be unique: Dictionary.Add throws on a repeated key.
                    platformDatas.Add(item.name, item);
                }

                // Disabled channels still reach this switch so their buttons get hidden. A
                // selected channel is applied at once; it was added to the map just above, so the
                // Choose method can find it. If several channels are flagged selected, the last
                // one wins.
                switch (item.name)
                {
                    case "wxpay":
                        wechatPlatform = item.name;
                        btnChooseWeChat.gameObject.SetActive(!item.disable);
                        if (item.select)
                        {
                            ChooseWechatPay();
                        }

                        break;
                    case "yun_wxpay":
                        wechatPlatform = item.name;
                        btnChooseWeChat.gameObject.SetActive(!item.disable);
                        if (item.select)
                        {
                            ChooseWechatPay();
                        }

                        break;
                    case "yun_alipay":
                        btnChooseZFB.gameObject.SetActive(!item.disable);
                        if (item.select)
                        {
                            ChooseZFBPay();
                        }

                        break;
                }
            }
        }

        public void ChooseZFBPay()
        {
            // chooseBg[0] is the unselected look and chooseBg[1] the selected look; the two
            // buttons always swap them.
            btnChooseWeChat.image.sprite = chooseBg[0];
            btnChooseZFB.image.sprite = chooseBg[1];
            selectedPlatform = platformDatas["yun_alipay"];
            txtAccountTips.gameObject.SetActive(true);
            if (userInfo != null && userInfo.HasUserZFB())
            {
                // The rich-text color tag shows the stored Alipay account inside the "account
                // already bound" tip.
                txtAccountTips.text = $"已绑定提现账户:<color=#c7651d>{userInfo.ali_account}</color>";
                btnSwitchAccount.gameObject.SetActive(true);
            }
            else
            {
                txtAccountTips.text = "您尚未绑定提现账户";
                btnSwitchAccount.gameObject.SetActive(false);
            }
        }

        public void ChooseWechatPay()
        {
            btnChooseZFB.image.sprite = chooseBg[0];
            btnChooseWeChat.image.sprite = chooseBg[1];
            selectedPlatform = platformDatas[wechatPlatform];
            // Only the cloud WeChat channel needs identity, so only it shows the bound-account
            // tip. The name shown comes from UserInfoManager, not from userInfo. Plain "wxpay"
            // hides both the tip and the switch-account button.
            if (selectedPlatform.name == "yun_wxpay")
            {
                txtAccountTips.gameObject.SetActive(true);
                if (userInfo != null && userInfo.HasUserIdCard())
                {
                    txtAccountTips.text =
                        $"已绑定提现账户:<color=#c7651d>{UserInfoManager.Instance.GetUserLocalName()}</color>";
                    btnSwitchAccount.gameObject.SetActive(true);
                }
                else
                {
                    txtAccountTips.text = "您尚未绑定提现账户";
                    btnSwitchAccount.gameObject.SetActive(false);
                }
            }
            else
            {
                txtAccountTips.gameObject.SetActive(false);
                btnSwitchAccount.gameObject.SetActive(false);
            }
        }

        public void OnWithDrawClick()
        {
            // The same create_order event is logged before any branch runs, whichever channel is
            // chosen.
            Dictionary<string, string> data = new Dictionary<string, string>
            {
                {"action", "create_order"},
                {"need_user_verify", selectedPlatform.need_user_verify.ToString()},
                {"platform", selectedPlatform.name}
            };
            RecordHolder.Record(WithdrawUtil.Withdraw_CloudPay, data);
            // Plain WeChat skips identity entirely. Both callbacks close this dialog before
            // passing the result or error code on to the PayInfo.
            if (selectedPlatform.name == "wxpay")
            {
                WithDrawManager.Instance.action.WithDrawOld(payInfo.goodsId, payInfo.amount,
                    payInfo.onePremise, (res) =>
                    {
                        DialogStateManager.Instance.CloseDialog<DlgPayWayState>();
                        payInfo.onSuccess(res);
                    }, (errorCode) =>
                    {
                        DialogStateManager.Instance.CloseDialog<DlgPayWayState>();
                        payInfo.onFail(errorCode);
                    }, payInfo.source, payInfo.isV3, payInfo.good_type, payInfo.invitees_id, payInfo.sortIndex);
            }
            else if (selectedPlatform.name == "yun_wxpay" && userInfo != null && userInfo.HasUserIdCard())
            {
                UserVerify.CreateOrder(userInfo, payInfo, selectedPlatform);
            }
            else if (selectedPlatform.name == "yun_alipay" && userInfo != null && userInfo.HasUserZFB())
            {
                UserVerify.CreateOrder(userInfo, payInfo, selectedPlatform);
            }
            else if (userVerify != null)
            {
                
                userVerify.ShowView(selectedPlatform, payInfo, userInfo, (response) =>
                {
                    if (action != null)
                    {
                        action(response);
                    }
                });
            }
            
        }

        /// <summary>
        /// Always opens the verification form, pre-filled from the current userInfo, even when an
        /// identity is stored, so the user can change the bound account before ordering.
        /// </summary>
        public void SwitchAccountAndWithDraw()
        {
            Dictionary<string, string> data = new Dictionary<string, string>
            {
                {"action", "create_order"},
                {"need_user_verify", selectedPlatform.need_user_verify.ToString()},
                {"platform", selectedPlatform.name}
            };
            RecordHolder.Record(WithdrawUtil.Withdraw_CloudPay, data);
            
            if (userVerify != null)
            {
                userVerify.ShowView(selectedPlatform, payInfo, userInfo, (response) =>
                {
                    if (action != null)
                    {
                        action(response);
                    }
                });
            }
        }
    }
}
