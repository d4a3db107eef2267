/*
 * Builds a vertical scroll grid at runtime and binds each visible cell to the IconAdInfo at that
 * cell's index. Init adds and sets up the grid and then refreshes; UpdateList with a list stores
 * it and sets the cell count. Either order works, because a list given before Init is applied when
 * Init runs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Telnoza.Game.SDK
{
    public class ZGAppList : MonoBehaviour
    {
        public GameObject tempCell;

        ScrollGridVertical scrollGridVertical;
        List<IconAdInfo> list;

        public void Init()
        {
            // AddComponent runs on every call, so Init must run only once per object.
            scrollGridVertical = gameObject.AddComponent<ScrollGridVertical>();
            scrollGridVertical.SetMargin(6, 0, 2, 2);
            scrollGridVertical.SetItemSpacing(0);
            scrollGridVertical.tempCell = tempCell;
            scrollGridVertical.AddCellListener(OnCellUpdate);

            UpdateList();
        }

        /// <summary>
        /// 滑动列表item联动
        /// </summary>
        void OnCellUpdate(ScrollGridCell cell)
        {
            // cell.index is used directly on list, so it must stay below the count set from
            // list.Count.
            cell.GetComponent<ZGAppItem>().UpdateUI(list[cell.index]);
        }

        public void UpdateList(List<IconAdInfo> list)
        {
            this.list = list;
            UpdateList();
        }

        public void UpdateList()
        {
            // Nothing happens until both the grid and the list exist.
            if (scrollGridVertical != null && list != null)
            {
                scrollGridVertical.SetCellCount(list.Count);
            }
        }

        public void ScrollToItem(int index)
        {
            // Needs Init first, since scrollGridVertical is null until then.
            scrollGridVertical.ScrollToIndext(index);
        }
    }
}
