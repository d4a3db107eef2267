/*
 * Drives the daily red packet dialog. LandingDlgData carries one LandingItemData per sign-in day
 * plus a separate entry for today, and SetData draws these onto the day slots and the get button.
 * Button clicks become dialog actions that the owning state handles. The same dialog also lists
 * online red packet tasks rebuilt from the server's task list. Update switches a wait/get button
 * each frame from the online red packet manager's state, and GetOnlineReward puts the claim behind
 * a reward ad and a task request.
 */
using System;
using System.Collections.Generic;
using uframework;
using Torvator;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using Telnoza.Game.SDK;

public class LandingDlgData
{
    /// <summary>
    /// Item i feeds day slot i of the dialog.
    /// </summary>
    public List<LandingItemData> items;
    /// <summary>
    /// A separate object from the list items; it drives the get button and the finger hint.
    /// </summary>
    public LandingItemData today;

    public LandingDlgData(List<LandingItemData> items, LandingItemData today)
    {
        this.items = items;
        this.today = today;
    }
}

public class LandingItemData
{
    public bool hasSigned;
    public int coin;
    public bool isToday;

    public LandingItemData(bool hasSigned, int coin, bool isToday = false)
    {
        this.hasSigned = hasSigned;
        this.coin = coin;
        this.isToday = isToday;
    }
}

[RequireComponent(typeof(ScaleDialogAnimate))]
public class DailyRedPacketDlgController : AdButtonDlgController<ScaleDialogAnimate>
{


    /// <summary>
    /// Day slots; only the first items.Count slots are refreshed.
    /// </summary>
    public ContinueLandingItem[] ObjDays;
    public Button BtnGet;
    public Button BtnClose;
    public GameObject TxtGot;
    public Transform onlineRect;
    public Transform onlineRPItem;
    public Text txt_btnOnlineWait;
    public Text txt_btnOnlineGet;
    public GameObject btnOnlineWait;
    public GameObject btnOnlineGet;
    LandingDlgData Data;
    public GameObject finger;
    public override string[] actions
    {
        get
        {
            return new string[] { "DlgClose" };
        }
    }

    /// <summary>
    /// Binds new data and refreshes everything. The finger hint shows only while today is unsigned
    /// and only until the get button has been clicked once, which is stored in PlayerPrefs.
    /// </summary>
    public void SetData(LandingDlgData data)
    {
        Data = data;
        UpdateUI();
        BtnClose.onClick.RemoveAllListeners();
        BtnClose.onClick.AddListener(OnCloseClick);
        InitOnlineRP();
        finger.SetActive(PlayerPrefs.GetInt("has_show_redpacket_finger", 0) != 1 && !data.today.hasSigned);
    }
    public void UpdateUI()
    {
        // Slots beyond the item count keep whatever they showed before; items beyond the slot
        // count are ignored.
        for (int i = 0; i < ObjDays.Length; i++)
        {
            if (i < Data.items.Count)
            {
                ObjDays[i].UpdateUI(Data.items[i].hasSigned, Data.items[i].coin, Data.items[i].isToday);
            }
        }
        if (Data.today.hasSigned)
        {
            TxtGot.SetActive(true);
            BtnGet.gameObject.SetActive(false);
        }
        else
        {
            TxtGot.SetActive(false);
            BtnGet.gameObject.SetActive(true);
            // Listeners are cleared before adding so that repeated calls do not stack handlers.
            BtnGet.onClick.RemoveAllListeners();
            BtnGet.onClick.AddListener(OnGetClick);
        }

    }
    /// <summary>
    /// Fires DlgComfirm, which the state handles by closing this dialog and opening the sign reward
    /// dialog; the PlayerPrefs flag stops the finger hint on later opens.
    /// </summary>
    public void OnGetClick()
    {
        DialogStateManager.Instance.FireAction(DialogAction.DlgComfirm);
        PlayerPrefs.SetInt("has_show_redpacket_finger", 1);
        if (finger.activeInHierarchy)
        {
            finger.SetActive(false);
        }
    }

    public void OnCloseClick()
    {
        DialogStateManager.Instance.FireAction(DialogAction.DlgClose);
    }

    /// <summary>
    /// 在线红包部分
    /// </summary>

    public void InitOnlineRP()
    {
        var listTask = TSingleton<WithDrawManager>.Instance.info.GetRedpacketTasks();
        UpdateOnlineRP(listTask);
    }

    public void UpdateOnlineRP(List<RedpacketTask> redpacketTasks)
    {
        // A null or empty list returns early and leaves the old items in place.
        if (redpacketTasks == null || redpacketTasks.Count <= 0)
            return;
        // 是否是显示已经全部领取完毕的
        if (TSingleton<OnlineRedPacketManager>.Instance.IsReceivedAll())
        {
            // When every online packet has been claimed, the wait button shows a
            // come-back-tomorrow label, and Update stops touching the buttons from then on.
            btnOnlineWait.SetActive(true);
            btnOnlineGet.SetActive(false);
            txt_btnOnlineWait.text = "明天再来";
        }


        // Old items are destroyed before one item is created per task, so the list mirrors the
        // given tasks; every item except the first gets true as its second argument.
        onlineRect.DestroyChild();

        for (int i = 0; i < redpacketTasks.Count; i++)
        {
            var item = GameObject.Instantiate(onlineRPItem, onlineRect).GetComponent<OnlineRedPItem>();
            item.SetData(redpacketTasks[i],i!=0);
        }
    }

    /// <summary>
    /// Each frame while IsReceivedRedPacket is false, the wait button shows a countdown in whole
    /// seconds after the int cast; once the countdown reaches 0 the label keeps its last text. When
    /// it is true, the get button is shown instead. The activeInHierarchy checks avoid toggling the
    /// objects every frame.
    /// </summary>
    private void Update()
    {
        if (TSingleton<OnlineRedPacketManager>.Instance.IsReceivedAll())
            return;
        //还没有领取
        if (!TSingleton<OnlineRedPacketManager>.Instance.IsReceivedRedPacket())
        {
            if (!btnOnlineWait.activeInHierarchy)
            {
                btnOnlineWait.SetActive(true);
                btnOnlineGet.SetActive(false);
            }
            var countDown = (int)TSingleton<OnlineRedPacketManager>.Instance.GetCurCountDownTime();

            if (countDown > 0)
            {
                txt_btnOnlineWait.text = $"{TimeUtils.FormatTwoWithoutUnit(countDown)} 后可领取";
            }
        }
        else
        {
            if (!btnOnlineGet.activeInHierarchy)
            {
                btnOnlineGet.SetActive(true);
                btnOnlineWait.SetActive(false);
            }
        }
    }
    public void GetOnlineReward()
    {
        // The label text doubles as an in-progress flag: while it reads the claiming text, further
        // clicks are ignored until the request succeeds or fails and the label is reset.
        if (btnOnlineGet.transform.Find("Text").GetComponent<Text>().text.Equals("领取中..."))
            return;
        //可以
        if (TSingleton<OnlineRedPacketManager>.Instance.IsReceivedRedPacket() && TSingleton<OnlineRedPacketManager>.Instance.GetCurRedpacketTask() != null)
        {
            // The same dictionary, holding the current limit-time stage, is logged for the click
            // now and for ad success later.
            var dic = new Dictionary<string, object>();
            dic["task"] = TSingleton<OnlineRedPacketManager>.Instance.GetCurLimitTimeStage();
            // After the reward ad completes, the task is reported with count 1, the current task
            // name and the redpacket type. On success the manager marks the packet received and
            // the list is rebuilt from the returned tasks.
            ShowRewardAd(txt_btnOnlineGet, "AdLimitRed", AdType.Redpacket, new CommonCallback(() =>
            {
                btnOnlineGet.transform.Find("Text").GetComponent<Text>().text = "领取中...";
                TSingleton<WithDrawManager>.Instance.action.DoTask(1, TSingleton<OnlineRedPacketManager>.Instance.GetCurRedpacketTask().name, WithDrawConst.redpacket, (onSuccess<DoTaskResult>)((data) =>
                {
                    TSingleton<OnlineRedPacketManager>.Instance.ReceiveRedPacket();
                    UpdateOnlineRP(data.redpacket_task_list);
                    btnOnlineGet.transform.Find("Text").GetComponent<Text>().text = "领取";
                }), ((int errorcode) =>
                {
                    // On error only the label is restored, so the user can try again.
                    btnOnlineGet.transform.Find("Text").GetComponent<Text>().text = "领取";
                }),true);
                UBase.Instance.Usage.Record("v_task_redCoinOnlineTaskADSuccess", dic);
            }));
            UBase.Instance.Usage.Record(UsageConst.v_task_redCoinOnlineTaskADClick, dic);
        }
    }

}
