/*
 * Fills one withdrawal record row: the request time, then either the failure reason on the
 * alternate background or the arrival time, then the status text and the amount divided by 100 for
 * both the count and the title.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Telnoza.Game.SDK
{
    public class OrderItem : MonoBehaviour
    {
        public Text creatTime;
        public Text updateTime;
        public Text status;
        public Text count;
        public Text title;
        RectTransform rect;
        public Image tipsBg;
        public Sprite[] tipsBgSprite;

        /// <summary>
        /// Sets the z of the anchored position to 0 and keeps x and y.
        /// </summary>
        void Start()
        {
            rect = gameObject.GetComponent<RectTransform>();
            rect.anchoredPosition3D = new Vector3(rect.anchoredPosition.x, rect.anchoredPosition.y, 0);
        }

        public void SetOrders(Orders orders)
        {
            creatTime.text = string.Format("申请时间：{0}", orders.create_at);
            //失败时，显示原因
            if (!string.IsNullOrEmpty(orders.error_message) && orders.status.Contains("失败"))
            {
                updateTime.text = string.Format("失败原因：<color=#f54f4f>{0}</color>", orders.error_message);
                tipsBg.sprite = tipsBgSprite[1];
            }
            else
            {
                updateTime.text = string.Format("到账时间：{0}", orders.update_at);
                tipsBg.sprite = tipsBgSprite[0];
            }

            //订单状态
            status.text = string.Format("{0}", orders.status);

            //余额 红包金额
            count.text = string.Format("{0}", orders.amount / 100f);
            //1元/2元现金红包
            title.text = string.Format("{0}元<color=#141414>现金红包</color>", orders.amount / 100f);
        }
    }
}
