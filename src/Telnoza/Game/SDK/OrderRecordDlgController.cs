/*
 * Dialog that lists withdrawal records by creating one OrderItem row from the prefab for each
 * order under content, or shows the empty tip for a null or empty list. Closing fires "DlgClose"
 * for the state to handle.
 */
using uframework;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Telnoza.Game.SDK
{
    
    [RequireComponent(typeof(ScaleDialogAnimate))]
    public class OrderRecordDlgController : AnimateDialogController<ScaleDialogAnimate>
    {
        public Transform content;
        public GameObject orderItemPre;
        public GameObject noRecordTips;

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

        public void OnCloseClick()
        {
            DialogStateManager.Instance.FireAction("DlgClose");
        }

        /// <summary>
        /// Rows already present are not cleared, so each call adds to them; the empty tip is only
        /// ever switched on here.
        /// </summary>
        public void SetData(List<Orders> orders)
        {
            if (orders == null || orders.Count <= 0)
            {
                noRecordTips.SetActive(true);
                return;
            }
            foreach (var item in orders)
            {
                //根据数据创建条目
                GameObject _item = GameObject.Instantiate(orderItemPre, content, true);
                _item.transform.localScale = Vector3.one;
                _item.GetComponent<OrderItem>().SetOrders(item);
            }
        }
    }
}
