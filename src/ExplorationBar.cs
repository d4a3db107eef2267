/*
 * A tab bar of exploration items. Clicking an index widens that item to activeViewWidth, collapses
 * the others and then runs the chosen item's action; Start opens defaultItemIndex.
 */
using System.Collections.Generic;
using UnityEngine;

public class ExplorationBar : MonoBehaviour
{
    public float activeViewWidth;
    public float viewSwapAnimTime;

    public int defaultItemIndex;
    public List<ExplorationItem> items;

    private void Start()
    {
        OnItemClicked(defaultItemIndex);
    }

    public void OnItemClicked(int index)
    {
        for (var i = 0; i < items.Count; ++i)
        {
            if (index != i)
            {
                items[i].ShowActiveView(false, viewSwapAnimTime);
                continue;
            }

            items[index].ShowActiveView(true, viewSwapAnimTime, activeViewWidth);
        }

        items[index].OnClicked();
    }
}
