/*
 * Resets locally saved daily counters once per day through the PrefsUtils store it inherits. The
 * "RestDate" key holds the next local midnight as text. RefreshData compares the clock with it,
 * and once that moment has passed it saves the following midnight, clears the key that only a date
 * change removes, and then deletes every daily key in Reset. Init is the entry point and reaches
 * the daily task setup whether or not a reset ran. It also reads a saved list of chapter reward
 * ids.
 */
using System;
using System.Collections.Generic;

namespace Telnoza.Game.SDK
{
	public class PersistenDataHelper : PrefsUtils
	{
        /// <summary>
        /// Returns the start of tomorrow in local time, so a call at 15:30 gives the next day's
        /// 00:00 whatever the current hour.
        /// </summary>
        public static DateTime GetNextDay()
        {
            DateTime date = DateTime.Now;
            DateTime tomorrow = date.AddDays(1);
            return new DateTime(tomorrow.Year, tomorrow.Month, tomorrow.Day, 0, 0, 0, 0);
        }

        /// <summary>
        /// InitDailyTaskPersisData runs in both branches, either directly here or through Reset
        /// when RefreshData reports a reset.
        /// </summary>
        public static void Init()//检查日期，需要重置每日数据
        {
            if (!RefreshData())
            {
                InitDailyTaskPersisData();
            }
        }

        public static bool RefreshData()
        {
            var restDateStr = GetString("RestDate", "");
            bool isNeedRest = false;
            // A missing, empty or unparsable date counts the same as an expired one, so the first
            // launch also resets.
            if(string.IsNullOrEmpty(restDateStr))
            {
                isNeedRest = true;
                SetString("RestDate", GetNextDay().ToString());
            }
            else
            {
                try
                {
                    var dt = DateTime.Parse(restDateStr);
                    // Example: a run at 23:50 saved the following 00:00, so a run at 00:05 finds
                    // the clock at or past it, resets and stores the next midnight.
                    if(DateTime.Now.Ticks >= dt.Ticks)
                    {
                        isNeedRest = true;
                        SetString("RestDate", GetNextDay().ToString());
                    }
                }
                catch (Exception)
                {
                    isNeedRest = true;
                    SetString("RestDate", GetNextDay().ToString());
                }
            }
            

            if (isNeedRest)
            {
                // The date-change cleanup runs first, and calling Reset on its own skips it and
                // keeps BufferDiamondCostTimes.
                PreResetOfDateChange();
                Reset();
            }

            return isNeedRest;
        }

        /// <summary>
        /// 跨天重置前的操作
        /// </summary>
        static void PreResetOfDateChange()
        {
            PrefsUtils.DeleteKey("BufferDiamondCostTimes");
        }

        public static void Reset() 
        {
            PrefsUtils.DeleteKey("DailyFreeSpinCount");//每日首次freespin
            PrefsUtils.DeleteKey("DailyVideoFreeSpinCount");//每日首次freespin
            PrefsUtils.DeleteKey("TaskActivityInfo");
            PrefsUtils.DeleteKey("TaskInfo");

            PrefsUtils.DeleteKey("DailyOnline");//每日在线
            PrefsUtils.DeleteKey("DailyPassStageTimes");//每日到达第N关
            PrefsUtils.DeleteKey("DailyPgRecommendTimes");//每日推荐pg次数
            PrefsUtils.DeleteKey("DailyWamRecommendTimes");//每日推荐wam次数
            PrefsUtils.DeleteKey("DailyPlayPG");//每日玩过PG游戏
            PrefsUtils.DeleteKey("DailyPlayWAM");//每日玩过WAM游戏
            PrefsUtils.DeleteKey("DailyAutoPopFreeSpinShowed");//每日打开过自动弹窗
            PrefsUtils.DeleteKey("DailyWithDrawRecommendShowedTimes");//推荐领取现金
            PrefsUtils.DeleteKey("DailyHundredShowed");//大额领取
            PrefsUtils.DeleteKey("DailyCashRedDotShowed");//现金大厅
            PrefsUtils.DeleteKey("DailySpringRaceWithDrawRecommendShowedCount");//每日三场初赛推荐数
            PrefsUtils.DeleteKey("DailySpringRaceQmRecommendShowedCount");//每日自由模式推荐数
            PrefsUtils.DeleteKey("DailyShowWamDlg");//是否自动弹WAM推广弹窗
            PrefsUtils.DeleteKey("DailyOnlineRedPackageCanReceiveMaxStage");//在线红包每日可以领取的最大关卡数
            PrefsUtils.DeleteKey("DailyShowCashRecommend");//新公会推荐弹窗
            PrefsUtils.DeleteKey("DailyLimitedCashCloseTips");//最多收集20次限时现金tips
            InitDailyTaskPersisData();

        }

        /// <summary>
        /// When the key is absent this returns a new empty list instead of reading the store.
        /// </summary>
        public static List<int> GetUniverseChapterRewards()
        {
            if (IsExist("UniverseChapterRewards"))
            {
                return GetObject<List<int>>("UniverseChapterRewards", "");
            }
            else
            {
                return new List<int>();
            }
        }


        public static void InitDailyTaskPersisData()   //初始化一些每日任务数据
        {
        }
	}
}
