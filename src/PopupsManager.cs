/*
 * Keeps a queue of popups in which only the first one is active and visible, while later ones are
 * deactivated until the earlier ones close. Priority popups go to the front of the queue. Closing
 * a popup either reveals the new head or clears the visibility flag.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class PopupsManager : MonoBehaviour
{
    public GameObject backgroundPrefab;
    public bool isPopupVisible;
        
    private List<IPopup> popupQueue = new List<IPopup>();

    public void HideAll()
    {
        foreach (var popup in popupQueue)
        {
            popup.Hide(()=>{}, false);
        }
            
        popupQueue.Clear();
        isPopupVisible = false;
    }

    public void Show(IPopup popup, bool hasPriority)
    {
        isPopupVisible = true;

        if (hasPriority)
        {
            // This goes to the front, but if a popup is already showing, the count is above one.
            // The new popup is then deactivated and waits until the current one closes.
            popupQueue.Insert(0, popup);
        }
        else
        {
            popupQueue.Add(popup);
        }
        if (popupQueue.Count == 1)
        {
            popup.SetActive(true);
            popup.Show();
        }
        else
        {
            popup.SetActive(false);
        }
    }

    public void Close(IPopup popup)
    {
        Close(popup, false);
    }

    public void Close(IPopup popup, bool silent)
    {
        popup.Hide(() =>
        {
            // Removal waits until the fade has finished, so the next head is looked up only after
            // this popup has left the queue.
            popupQueue.Remove(popup);
            if (popupQueue.Count > 0)
            {
                var p = popupQueue[0];
                p.SetActive(true);
                p.Show();
            }
            else
            {
                isPopupVisible = false;
            }
        }, silent);
    }

    public void ShowRewardPopup(Sprite icon, string itemDescription)
    {
        var assetPrefab = GameService.AssetFactory.GetAsset("logic", "Reward Popup");

        var rewardPopup = InstantiatePopup<RewardPopup>(assetPrefab);
        rewardPopup.Init(icon, itemDescription);
    }
}
