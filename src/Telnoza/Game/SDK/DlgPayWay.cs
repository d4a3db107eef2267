/*
 * Lets the player pick a payout channel for a withdrawal order, then either create the order or go
 * to user verification. ShowView stores the order and callback, shows the panel and requests the
 * channel list for the order amount. The response fills platformDatas with the enabled channels,
 * sets each button's interactable state and selects any channel flagged select. ChooseWechatPay
 * and ChooseZFBPay set selectedPlatform and switch between the withdraw and bind buttons.
 * OnWithDrawClick and OnBindZFBClick both read selectedPlatform, so a channel must be chosen
 * before either is clicked. Show, close, order and verify events are all recorded under the same
 * category.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Telnoza.Game.SDK
{
    /// <summary>
    /// 选择支付方式界面，包括微信支付和支付宝实名
    /// </summary>
    public class DlgPayWay : MonoBehaviour
    {
        public Button btnChooseWeChat;
        public Button btnChooseZFB;
        public Button btnWithDraw;
        public Button btnBindZFB;
        public UserVerify userVerify;

        /// <summary>
        /// Index 0 is the unselected button background and index 1 the selected one; the two choose
        /// methods swap them between the buttons.
        /// </summary>
        public Sprite[] chooseBg;

        /// <summary>
        /// Set from the selected channel: true when that channel does not need user verification,
        /// which shows the withdraw button and hides the bind button.
        /// </summary>
        bool hadBindZFB = false; //是否实名
        private WithdrawOrder order;
        private System.Action<WithdrawResponse<OrderInfo>> action;

        /// <summary>
        /// Keyed by channel name and holding only channels that are not disabled; it is rebuilt on
        /// every channel-list response that has at least one channel.
        /// </summary>
        Dictionary<string, WithdrawPlatform> platformDatas;
        private WithdrawPlatform selectedPlatform;
        /// <summary>
        /// Listeners are attached here once per object, so repeated ShowView calls do not stack
        /// click handlers.
        /// </summary>
        private void Awake()
        {
            Init();
        }

       

        /// <summary>
        /// 弹出支付渠道选择页面
        /// </summary>
        /// <param name="order"></param>
        /// <param name="action"></param>
        public void ShowView(WithdrawOrder order, System.Action<WithdrawResponse<OrderInfo>> action)
        {
            // Both are kept for the network callback and for OnWithDrawClick; the panel shows
            // before the list arrives, so the buttons keep their earlier state until then.
            this.order = order;
            this.action = action;
            gameObject.SetActive(true);
            FetchPlatformDatas();

            Dictionary<string, string> data = new Dictionary<string, string>()
            {
                { "action", "pay_ways_show"} 
            };
            RecordHolder.Record(WithdrawUtil.Withdraw_CloudPay, data);
        }

        public void CloseView()
        {
            gameObject.SetActive(false);

            Dictionary<string, string> data = new Dictionary<string, string>()
            {
                { "action", "pay_ways_close"}
            };
            RecordHolder.Record(WithdrawUtil.Withdraw_CloudPay, data);

        }

        /// <summary>
        /// Asks for the channels available for order.amount using the current token and handles the
        /// reply asynchronously. A null or empty list returns early, leaving platformDatas as it
        /// was, which is null before the first non-empty reply.
        /// </summary>
        private void FetchPlatformDatas()
        {
            WithdrawNetHolder.FetchWithdrawPlatformList(Torvator.UBase.Instance.GetToken(), order.amount, response =>
              {
                  var platforms = response.response.channels;

                  if (platforms == null || platforms.Count == 0)
                  {
                      return;
                  }

                  platformDatas = new Dictionary<string, WithdrawPlatform>();

                  foreach (var item in platforms)
                  {
                      // Disabled channels stay out of the dictionary but still reach the switch,
                      // so their button is made non-interactable; a repeated name in the list
                      // makes Add throw.
                      if (!item.disable)
                      {
                          platformDatas.Add(item.name, item);
                      }
          
                      // "wxpay" and "yun_wxpay" drive the same button, so if both arrive the later
                      // one sets its interactable state. A channel flagged select is chosen during
                      // the loop, so the last flagged channel in list order ends up selected.
                      switch (item.name)
                      {
                          case "wxpay":
                              btnChooseWeChat.interactable = !item.disable;
                              if (item.select)
                              {   
                                  ChooseWechatPay();
                              }
                              break;
                          case "yun_alipay":
                              btnChooseZFB.interactable = !item.disable;
                              if (item.select) { 

                                  ChooseZFBPay();
                              };
                              break;
                          case "yun_wxpay":
                              btnChooseWeChat.interactable = !item.disable;
                              if (item.select) {
                                  ChooseWechatPay();
                              };
                             
                              break;
                          default:
                              break;
                      }
                  }
              });
        }

        public void Init()
        {
            btnChooseWeChat.onClick.AddListener(ChooseWechatPay);
            btnChooseZFB.onClick.AddListener(ChooseZFBPay);
        }

        /// <summary>
        /// Needs "yun_alipay" in platformDatas; the indexer throws if it is absent, for example
        /// when that channel came back disabled.
        /// </summary>
        public void ChooseZFBPay()
        {
            btnChooseWeChat.image.sprite = chooseBg[0];
            btnChooseZFB.image.sprite = chooseBg[1];

            selectedPlatform = platformDatas["yun_alipay"];
            hadBindZFB = !selectedPlatform.need_user_verify;
            btnBindZFB.gameObject.SetActive(!hadBindZFB);
            btnWithDraw.gameObject.SetActive(hadBindZFB);
        }

        /// <summary>
        /// Prefers "wxpay" and falls back to "yun_wxpay"; if neither is present, TryGetValue leaves
        /// selectedPlatform null.
        /// </summary>
        public void ChooseWechatPay()
        {
            btnChooseZFB.image.sprite = chooseBg[0];
            btnChooseWeChat.image.sprite = chooseBg[1];

            if (!platformDatas.TryGetValue("wxpay", out selectedPlatform))
            {
                platformDatas.TryGetValue("yun_wxpay", out selectedPlatform);
            }
            // Example: need_user_verify false gives hadBindZFB true, so the withdraw button shows
            // and the bind button hides; true gives the reverse.
            hadBindZFB = !selectedPlatform.need_user_verify;
            btnBindZFB.gameObject.SetActive(!hadBindZFB);
            btnWithDraw.gameObject.SetActive(hadBindZFB);
        }

        /// <summary>
        /// The attempt is recorded for every channel, but only a channel named "wxpay" goes on to
        /// WithdrawUtil.withdraw. Its result is passed to the caller's action, and then the panel
        /// closes.
        /// </summary>
        public void OnWithDrawClick()
        {

            Dictionary<string, string> data = new Dictionary<string, string>()
            {
                { "action", "create_order"},
                { "need_user_verify", selectedPlatform.need_user_verify.ToString()},
                { "platform", selectedPlatform.name},
            };
            RecordHolder.Record(WithdrawUtil.Withdraw_CloudPay, data);


            if (selectedPlatform.name == "wxpay")
            {
                WithdrawUtil.withdraw(order.amount, order.orderNo, order.notifyUrl, order.VerifyUrl, response =>
                {
                    if (action != null) action.Invoke(response);
                    CloseView();
                });
                
            }
        }

        /// <summary>
        /// Recording the verify event with the selected channel name is the only effect here.
        /// </summary>
        public void OnBindZFBClick() {
            Dictionary<string, string> data = new Dictionary<string, string>()
            {
                { "action", "user_verify"},
                { "platform", selectedPlatform.name},
            };
            RecordHolder.Record(WithdrawUtil.Withdraw_CloudPay, data);
        }


    }
}
