/*
 * Small UI pieces of the SDK dialogs: ScrollGridVertical lays out one column of cells cloned from
 * tempCell and lets a listener fill each one; ScrollViewNevigation makes tab buttons scroll a
 * scroll view to their sections; OutlineEx keeps a text's outline colour and width.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Telnoza.Game.SDK
{
    /// <summary>
    /// Lays out the visible cells top to bottom at one fixed height. Margins, spacing, minimum
    /// height and listeners must be set before SetCellCount, because layout reads them only there.
    /// </summary>
    public class ScrollGridVertical : MonoBehaviour
    {
        public GameObject tempCell;
        public GameObject scrollbar;

        private float marginTop, marginBottom, marginLeft, marginRight;
        private float itemSpacing;
        private float minItemHeight;
        private Action<ScrollGridCell> cellListener;
        private readonly List<ScrollGridCell> cells = new List<ScrollGridCell>();

        public void SetMargin(float top, float bottom, float left, float right)
        {
            marginTop = top;
            marginBottom = bottom;
            marginLeft = left;
            marginRight = right;
        }

        public void SetItemSpacing(float s)
        {
            itemSpacing = s;
        }

        public void SetMinItemHeight(float h)
        {
            minItemHeight = h;
        }

        public void AddCellListener(Action<ScrollGridCell> call)
        {
            // Listeners accumulate, so adding the same handler twice makes it run twice for every
            // cell.
            cellListener += call;
        }

        /// <summary>
        /// Cells are created but never destroyed. A smaller count hides the extra cells, and a
        /// later larger count reuses them before cloning more.
        /// </summary>
        public void SetCellCount(int count)
        {
            RectTransform content = GetContent();
            // The template is hidden so it is not laid out as a row. Clones copy its inactive
            // state, and the loop below switches them on.
            tempCell.SetActive(false);
            while (cells.Count < count)
            {
                GameObject go = Instantiate(tempCell, content);
                ScrollGridCell cell = go.GetComponent<ScrollGridCell>();
                if (cell == null)
                {
                    cell = go.AddComponent<ScrollGridCell>();
                }
                // The object index is the cell's position in the list and stays with that cell.
                cell.SetObjIndex(cells.Count);
                cells.Add(cell);
            }

            float height = GetItemHeight();
            for (int i = 0; i < cells.Count; i++)
            {
                ScrollGridCell cell = cells[i];
                cell.gameObject.SetActive(i < count);
                if (i >= count)
                {
                    continue;
                }
                cell.UpdatePos(0, i, i);
                RectTransform rect = cell.GetComponent<RectTransform>();
                // Rows step downward: with marginTop 10, height 100 and spacing 20, row 2 sits at
                // y = -(10 + 2 * 120) = -250.
                rect.anchoredPosition = new Vector2(marginLeft, -(marginTop + i * (height + itemSpacing)));
                rect.sizeDelta = new Vector2(content.rect.width - marginLeft - marginRight, height);
                // The listener runs after the cell is placed and sized, once for each visible cell
                // on every SetCellCount.
                if (cellListener != null)
                {
                    cellListener(cell);
                }
            }

            // No spacing follows the last row. Three rows of 100 with spacing 20 and margins 10 +
            // 10 give 20 + 3 * 120 - 20 = 360, and zero rows give just the margins.
            float contentHeight = marginTop + marginBottom + Mathf.Max(0, count * (height + itemSpacing) - itemSpacing);
            content.sizeDelta = new Vector2(content.sizeDelta.x, contentHeight);
            if (scrollbar != null)
            {
                scrollbar.SetActive(count > 0);
            }
        }

        public void ScrollToIndext(int index)
        {
            RectTransform content = GetContent();
            // An index of 0 or less goes to the top. Otherwise the offset is the row's top: index
            // 2 with margin 10, height 100 and spacing 20 gives 250.
            float y = index <= 0 ? 0 : marginTop + index * (GetItemHeight() + itemSpacing);
            content.anchoredPosition = new Vector2(content.anchoredPosition.x, y);
        }

        private float GetItemHeight()
        {
            // The template's height is used unless minItemHeight is larger.
            return Mathf.Max(minItemHeight, tempCell.GetComponent<RectTransform>().rect.height);
        }

        private RectTransform GetContent()
        {
            // Without a ScrollRect and its content, the object's own RectTransform is sized
            // instead.
            ScrollRect scrollRect = GetComponent<ScrollRect>();
            if (scrollRect != null && scrollRect.content != null)
            {
                return scrollRect.content;
            }
            return GetComponent<RectTransform>();
        }
    }

    public class ScrollViewNevigation : MonoBehaviour
    {
        public ScrollRect scrollRect;
        public List<Button> tabs = new List<Button>();
        public List<RectTransform> sections = new List<RectTransform>();

        public void Init()
        {
            // Tabs and sections are paired by index, and the extras on the longer list get no
            // handler.
            for (int i = 0; i < tabs.Count && i < sections.Count; i++)
            {
                RectTransform section = sections[i];
                // Clearing first makes a repeated Init replace the handler instead of adding a
                // second one.
                tabs[i].onClick.RemoveAllListeners();
                // section is declared inside the loop, so each tab's lambda keeps its own target.
                tabs[i].onClick.AddListener(() => ScrollTo(section));
            }
        }

        private void ScrollTo(RectTransform section)
        {
            RectTransform content = scrollRect.content;
            // The content's y is set to minus the section's y, so a section at -300 gives 300. The
            // jump is immediate and is not clamped.
            content.anchoredPosition = new Vector2(content.anchoredPosition.x, -section.anchoredPosition.y);
        }
    }

    public class OutlineEx : MonoBehaviour
    {
        /// <summary>
        /// Only the colour and width are stored; nothing in this class draws an outline.
        /// </summary>
        public Color OutlineColor = Color.black;
        public float OutlineWidth = 1f;
    }
}
