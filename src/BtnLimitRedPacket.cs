/*
 * Drives the home-screen button for timed online cash packets. Update does its work once a second:
 * it hides the whole button when WithDrawManager reports a sign limit, and it shows the money hint
 * when a stage has been reached but is not the stored maximum. It then shows either a countdown or
 * a claimable label. The first time a new time stage is seen as received, a usage event is
 * recorded. Clicking opens the daily packet dialog and logs the click.
 */
using UnityEngine;
using UnityEngine.UI;
using uframework;
using Torvator;
using Telnoza.Game.SDK;

public class BtnLimitRedPacket : MonoBehaviour
{
    public GameObject TimeTips;
    public GameObject MoneyTips;

    public Text TxtTime;
    private float TimeTick = 0;

    public void Update()
    {
        // deltaTime builds up until one second has passed. The frame that runs the tick resets the
        // counter to zero and does not add its own deltaTime.
        if (TimeTick >= 1f)
        {
            TimeTick = 0.0f;
            if (TSingleton<WithDrawManager>.Instance.IsSignLimited())
            {
                this.gameObject.SetActive(false);
            }

            int DailyRedPacketCanReceiveMaxStage = PrefsUtils.GetInt("DailyOnlineRedPackageCanReceiveMaxStage", 0);
            // The hint shows only when the reached stage is nonzero and differs from the stored
            // maximum. Reached 3 with stored 2 shows it; reached 3 with stored 3, or reached 0,
            // hides it.
            MoneyTips.SetActive(TSingleton<OnlineRedPacketManager>.Instance.GetReachStage() == 0 ? false : DailyRedPacketCanReceiveMaxStage == TSingleton<OnlineRedPacketManager>.Instance.GetReachStage() ? false : true);
            {
                if (TSingleton<OnlineRedPacketManager>.Instance.IsReceivedAll())
                {
                    TimeTips.SetActive(false);
                }
                else
                {
                    if (!TSingleton<OnlineRedPacketManager>.Instance.IsReceivedRedPacket())
                    {
                        // The remaining time is cut to whole seconds, so 0.9 s left becomes 0 and
                        // already reads as claimable.
                        int rtime = (int)TSingleton<OnlineRedPacketManager>.Instance.GetCurCountDownTime();
                        if (rtime > 0)
                        {
                            TxtTime.text = TimeUtils.FormatTwoWithoutUnit(rtime);
                        }
                        else
                        {
                            TxtTime.text = "可领取";
                        }
                    }
                    else
                    {
                        TxtTime.text = "可领取";

                        // 用户在首页观看的时间节点
                        if (TSingleton<OnlineRedPacketManager>.Instance.CurTimeStage != TSingleton<OnlineRedPacketManager>.Instance.LastRecordTimeStage)
                        {
                            TSingleton<OnlineRedPacketManager>.Instance.LastRecordTimeStage = TSingleton<OnlineRedPacketManager>.Instance.CurTimeStage;
                            UBase.Instance.Usage.Record(UsageConst.v_task_redCoinOnlineTaskComplete, new System.Collections.Generic.Dictionary<string, object>() {
                            {"task",TSingleton<OnlineRedPacketManager>.Instance.GetCurLimitTimeStage()}
                            });
                        }
                    }
                }
            }
        }
        else
        {
            TimeTick += Time.deltaTime;
        }
    }

    public void OnClick()
    {
        DialogStateManager.Instance.AutoOpenSingleDialog(new DailyRedPacketDlgState());
        UBase.Instance.Usage.Record(UsageConst.pv_homepageContinuousLoginClick);
    }
}
