/*
 * Runs a daily online-time red packet. Stage indices and the day's starting local tick persist
 * through PrefsUtils, while CurTime counts today's online seconds in memory. OnUpdate must be
 * called every frame with the frame delta. On its first call, and once per accumulated second, it
 * checks for a new calendar day, which resets the stages and day start, then advances CurTime by
 * one. Stage lengths come from red packet task names of the form redpacket_<seconds>, and the
 * first task not done sets the current target.
 */
using Telnoza.Game.SDK;
using UnityEngine;

namespace Telnoza.Game.SDK
{
    /// <summary>
    /// on line red packet 
    /// </summary>
    public class OnlineRedPacketManager : TSingleton<OnlineRedPacketManager>
    {
        /// <summary>
        /// Index of the stage being counted toward; ReceiveRedPacket advances it but never past the
        /// last task index.
        /// </summary>
        public int CurTimeStage
        {
            get
            {
                return PrefsUtils.GetInt("LimitRedPacketCurTimeStage");
            }
            set
            {
                PrefsUtils.SetInt("LimitRedPacketCurTimeStage", value);
            }
        }

        /// <summary>
        /// Reads -1 when nothing has been stored yet.
        /// </summary>
        public int LastRecordTimeStage
        {
            get
            {
                return PrefsUtils.GetInt("LimitRedPacketLastRecordTimeStage", -1);
            }
            set
            {
                PrefsUtils.SetInt("LimitRedPacketLastRecordTimeStage", value);
            }
        }

        /// <summary>
        /// Index of the last claimed stage, where -1 means none claimed today; a new day resets it
        /// to -1.
        /// </summary>
        public int ReceivedTimeStage
        {
            get
            {
                return PrefsUtils.GetInt("LimitRedPacketReceivedTimeStage", -1);
            }
            set
            {
                PrefsUtils.SetInt("LimitRedPacketReceivedTimeStage", value);
            }
        }

        /// <summary>
        /// Seconds counted since TodayBeginLocalTime, in TimeManager local-tick units; it is not
        /// persisted and is rebuilt on the first update.
        /// </summary>
        public float CurTime;

        /// <summary>
        /// TimeManager's local tick at the start of today; TimeManager.ResetAllCD subtracts it when
        /// rebasing its clock.
        /// </summary>
        public static int TodayBeginLocalTime
        {
            get
            {
                return PrefsUtils.GetInt("Today_Begin_Local_Time");
            }
            set
            {
                PrefsUtils.SetInt("Today_Begin_Local_Time", value);
            }
        }

        private OnlineRedPacketManager()
        {
            IsFirstUpdate = true;
        }

        private bool IsFirstUpdate = true;
        private string today = string.Empty;
        private float TimeTick;

        public bool IsDateChange()
        {
            // Compares the stored device-local yyyy-MM-dd string with today and stores the new
            // date at once, so only the first call on a new day returns true.
            var lastUpdateDay = PlayerPrefs.GetString("OnlineRedPacketLastUpdate", string.Empty);
            today = System.DateTime.Now.ToString("yyyy-MM-dd");
            var change = false;
            if (!lastUpdateDay.Equals(today))
            {
                PlayerPrefs.SetString("OnlineRedPacketLastUpdate", today);
                change = true;
            }

            return change;
        }

        /// <summary>
        /// Lets update.
        /// </summary>
        public void OnUpdate(float delta)
        {

            // The reset check runs before CurTime is derived so a day start from a previous day is
            // not used; e.g. local tick 5000 and day start 3800 give CurTime 1200.
            if (IsFirstUpdate)
            {
                IsFirstUpdate = false;
                TryResetStage();
                CurTime = TimeManager.Instance.GetCurLocalTimestamp() - TodayBeginLocalTime;
            }

            TimeTick += delta;
            // At most one second is added per frame; if a delta exceeds a second, the excess stays
            // in TimeTick and is consumed on later frames.
            if (TimeTick >= 1f)
            {
                TryResetStage();
                CurTime += 1;
                TimeTick -= 1f;
            }

        }

        private void TryResetStage()
        {
            if (IsDateChange())
            {
                CurTimeStage = 0;
                ReceivedTimeStage = -1;
                TodayBeginLocalTime = TimeManager.Instance.GetCurLocalTimestamp();
                CurTime = 0;
            }
        }

        /// <summary>
        /// Receives the red packet.
        /// </summary>
        public void ReceiveRedPacket()
        {
            // The received index always advances, but the current stage is capped; with 3 tasks
            // and CurTimeStage 2, ReceivedTimeStage becomes 2, CurTimeStage stays 2 and
            // IsReceivedAll turns true.
            ReceivedTimeStage += 1; 
            if (CurTimeStage + 1 < GetStageLength())
            {
                CurTimeStage += 1;
            }
        }

        /// <summary>
        /// 已到达的最大阶段时间
        /// </summary>
        /// <returns></returns>
        public int GetReachStage()
        {
            var dataList = WithDrawManager.Instance.info.GetRedpacketTasks();
            if (dataList == null) return 0;

            // Finds the largest stage length strictly below CurTime; int.Parse throws if a task
            // name has a non-numeric suffix.
            var maxStage = 0;
            foreach (var value in dataList)
            {
                var stage = int.Parse(value.name.Replace("redpacket_", ""));
                if (stage > maxStage && CurTime > stage)
                {
                    maxStage = stage;
                }
            }
            return maxStage;
        }

        /// <summary>
        /// 当前阶段红包是否可领取
        /// </summary>
        /// <returns></returns>
        public bool IsReceivedRedPacket()
        {
            var curStage = GetCurStageTotalTime();

            // Claimable when the current target has passed and the current stage is not yet
            // claimed; e.g. target 300, CurTime 301, received -1 and stage 0 give true.
            if (CurTime > curStage && ReceivedTimeStage < CurTimeStage)
            {
                return true;
            }

            return false;
        }

        public bool IsReceivedAll()
        {
            // With no tasks the length is 0, so the default -1 already meets -1 and everything
            // counts as received.
            if (ReceivedTimeStage >= GetStageLength() - 1)
            {
                return true;
            }
            return false;
        }

        public float GetCurCountDownTime()
        {
            // Goes negative once CurTime passes the target.
            return GetCurStageTotalTime() - CurTime;
        }

        /// <summary>
        /// 当前阶段总时长（分钟）
        /// </summary>
        /// <returns></returns>
        public int GetCurLimitTimeStage()
        {
            // Integer division, so 300 seconds gives 5 and 90 seconds gives 1.
            return GetCurStageTotalTime() / 60;
        }

        /// <summary>
        /// 当前进度
        /// </summary>
        /// <returns></returns>
        public float GetCurProgress()
        {
            // Exceeds 1 once CurTime passes the target.
            return CurTime / GetCurStageTotalTime();
        }

        /// <summary>
        ///  Gets the reward.
        /// </summary>
        public void GetReward(RedpacketTask redpacketTask)
        {
            // Reports one completion of the named task under type redpacket; both callbacks are
            // empty, so the outcome is not handled here.
            WithDrawManager.Instance.action.DoTask(1, redpacketTask.name, "redpacket",

                delegate (DoTaskResult data)
                {
                },

                delegate (int errorcode)
                {
                }, true);
        }

        /// <summary>
        /// 查询当前领取的任务
        /// </summary>
        /// <returns></returns>
        public RedpacketTask GetCurRedpacketTask()
        {
            var dataList = WithDrawManager.Instance.info.GetRedpacketTasks();
            if (dataList == null) return null;

            // Starts as an empty task, so when no name matches, a blank RedpacketTask is returned
            // rather than null.
            RedpacketTask result = new RedpacketTask();

            if (IsReceivedAll())
            {
                return null;
            }

            foreach (var value in dataList)
            {
                // Matches the name built from the current stage length, e.g. redpacket_300 for a
                // 300-second stage.
                if (value.name.Equals("redpacket_" + GetCurStageTotalTime()))
                {
                    result = value;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// 当前阶段的总时长（秒）
        /// </summary>
        /// <returns></returns>
        public int GetCurStageTotalTime()
        {
            var dataList = WithDrawManager.Instance.info.GetRedpacketTasks();
            // With no tasks, the length defaults to 300 seconds. Once all are received it is the
            // last task's length, otherwise the first task not done, and 300 again if every task
            // is done.
            if (dataList == null || dataList.Count == 0) return 5 * 60;
            if (IsReceivedAll())
            {
                return int.Parse(dataList[dataList.Count - 1].name.Replace("redpacket_", ""));
            }

            foreach (var value in dataList)
            {
                if (!value.is_done)
                {
                    return int.Parse(value.name.Replace("redpacket_", ""));
                }
            }

            return 5 * 60;
        }

        public int GetStageLength()
        {
            var dataList = WithDrawManager.Instance.info.GetRedpacketTasks();
            if (dataList == null) return 0;
            return dataList.Count;
        }

        public void ResetCurTime()
        {
            // Zeroing the day start makes CurTime equal the raw local tick; TimeManager.ResetAllCD
            // calls this after rebasing its clock.
            TodayBeginLocalTime = 0;
            CurTime = TimeManager.Instance.GetCurLocalTimestamp() - TodayBeginLocalTime;
        }
    }
}
