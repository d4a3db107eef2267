/*
 * Keeps a per-second game clock. Update sums frame deltas and, once a second, advances the cached
 * server time when it is non-zero and a persisted local tick. Cooldown end times are stored as
 * local ticks and extended by adding seconds. Before an int overflow, ResetAllCD rebases the clock
 * and both sample cooldowns by subtracting OnlineRedPacketManager.TodayBeginLocalTime. It then
 * resets that manager's CurTime. On resume from pause it re-queries coin info and refreshes an
 * open coupon dialog.
 */
using System;
using Telnoza.Game.SDK;
using UnityEngine;

namespace Telnoza.Game.SDK
{
    public class TimeManager : MonoSingletonBase<TimeManager>
    {
        #region 本地时间

        private TimeManager()
        {
        }

        /// <summary>
        /// Persisted through PrefsUtils so the tick count carries across sessions; cooldown ends
        /// are compared against it.
        /// </summary>
        private int LocalTime {
            get
            {
                return PrefsUtils.GetInt("Game_Local_Time");
            }
            set
            {
                PrefsUtils.SetInt("Game_Local_Time", value);
            }
        }
        public int SampleCDEndTimeOne
        {
            get
            {
                return PrefsUtils.GetInt("Sample_CD_End_Time_One");
            }
            set
            {
                PrefsUtils.SetInt("Sample_CD_End_Time_One", value);
            }
        }
        public int SampleCDEndTimeTwo
        {
            get
            {
                return PrefsUtils.GetInt("Sample_CD_End_Time_Two");
            }
            set
            {
                PrefsUtils.SetInt("Sample_CD_End_Time_Two", value);
            }
        }

        public int GetCurLocalTimestamp()
        {
            return LocalTime;
        } 

        public long GetCurrentTimestamp()
        {
            return WithDrawManager.Instance.info.GetServerTime();
        }

        private float TimeTick = 0;

        void Update()
        {
            // The check runs before this frame's delta is added, and at most one second is
            // processed per frame, with the remainder kept in TimeTick.
            if (TimeTick >= 1f)
            {
                // A server time of 0 is left alone, as no server time has been set yet.
                if (WithDrawManager.Instance.info.GetServerTime() != 0)
                {
                    WithDrawManager.Instance.info.UpdateServerTime(WithDrawManager.Instance.info.GetServerTime() + 1);
                }

                // Instead of overflowing past int.MaxValue, the clock is rebased by ResetAllCD.
                if (LocalTime < System.Int32.MaxValue)
                {
                    LocalTime += 1;
                }
                else
                {
                    ResetAllCD();
                }

                TimeTick -= 1f;
            }

            TimeTick += Time.deltaTime;
        }

        private void OnApplicationPause(bool pause)
        {
            // Only on resume (pause false) is coin info re-queried; query errors are ignored.
            if (!pause)
            {
                WithDrawManager.Instance.info.QueryCoinInfo((QueryCoinResult res) =>
                {
                    if (uframework.DialogStateManager.Instance.IsDialogExist<DlgCouponCenterState>())
                    {
                        EventManager.Instance.DispatchEvent(EncourageEventDefine.UPDATE_COUPON);
                    }
                }
                , (int errorCode) => {
                });
            }
        }

        public void AdSamleOneCDTime(int time)
        {
            // An expired cooldown restarts from now; e.g. end 100, local 250 and time 60 give a
            // new end of 310.
            if (SampleCDEndTimeOne < LocalTime)
            {
                SampleCDEndTimeOne = LocalTime;
            }

            // If adding time would overflow, everything is rebased first and the time is then
            // added to the shifted end.
            if (System.Int32.MaxValue - SampleCDEndTimeOne < time)
            {
                ResetAllCD();
            }

            SampleCDEndTimeOne += time;
        }


        public void ResetAllCD()
        {
            // Ends after the day start shift down with the clock, keeping the remaining time; e.g.
            // day start 1000, end 1600 and local 1200 become 600 and 200, still 400 apart. Ends at
            // or before it become 0.
            if (SampleCDEndTimeOne > OnlineRedPacketManager.TodayBeginLocalTime)
            {
                SampleCDEndTimeOne -= OnlineRedPacketManager.TodayBeginLocalTime;
            }
            else
            {
                SampleCDEndTimeOne = 0;
            }

            if (SampleCDEndTimeTwo > OnlineRedPacketManager.TodayBeginLocalTime)
            {
                SampleCDEndTimeTwo -= OnlineRedPacketManager.TodayBeginLocalTime;
            }
            else
            {
                SampleCDEndTimeTwo = 0;
            }

            LocalTime -= OnlineRedPacketManager.TodayBeginLocalTime;

            OnlineRedPacketManager.Instance.ResetCurTime();
        }
        
        public void AddUnusualGiftBoxCDTime(int time)
        {
            // Same extend-from-now and overflow pattern, applied to the gift box cooldown end held
            // by UserInfoManager.
            if (UserInfoManager.Instance.UnusualGiftBoxColdEndTime < LocalTime)
            {
                UserInfoManager.Instance.UnusualGiftBoxColdEndTime = LocalTime;
            }

            if (System.Int32.MaxValue - UserInfoManager.Instance.UnusualGiftBoxColdEndTime < time)
            {
                ResetAllCD();
            }

            UserInfoManager.Instance.UnusualGiftBoxColdEndTime += time;
        }
        #endregion
    }
}
