/*
 * Applies play-time rules on top of the native wrapper. One shared instance checks identity, sorts
 * players into age bands, and runs one-minute timers that poll the native play duration and clock,
 * reporting outcomes through TimeDelegate callbacks. Start is the entry point: authenticated
 * players in formal mode go through JudgeAge, and minors then get MonitorPlayTime, while
 * unauthenticated players in trial mode get PlayTrial. Callbacks are kept in fields that persist
 * between calls. Timer checks run on thread-pool threads, and reporting any outcome stops that
 * timer.
 */
using UnityEngine;
using System;
using static Telnoza.Game.SDK.AntiAddictionHandler;
 
namespace Telnoza.Game.SDK
{
    public class AntiAddictionHandler 
    {
        public delegate void AgeDelegate(AniAddictionAgeType type);
        public delegate void TimeDelegate(AniAddictionTimeType type);
        /// <summary>
        /// 认证成功回调
        /// </summary>
        /// <param name="name"></param>
        public delegate void IsAuthSuccessDelegate(bool isAuth);

        
         protected TimeDelegate TimeCallback = null;

        protected TimeDelegate TrialTimeCallback = null;

        protected IsAuthSuccessDelegate IsAuthSuccessCallback;

        /// <summary>
        /// Created when the type is first used, so the first access to Instance also constructs
        /// AntiAddiction and resolves the Java class.
        /// </summary>
        private static readonly AntiAddictionHandler instance = new AntiAddictionHandler();
        private AntiAddiction antiAddiction;

        /// <summary>
        /// Interval is 60000 ms, so formal-mode limits are re-checked once a minute. trialTimer
        /// below does the same for trial mode, with its own callback.
        /// </summary>
        protected System.Timers.Timer timer = new System.Timers.Timer(60000d);
        protected System.Timers.Timer trialTimer = new System.Timers.Timer(60000d);

        private AntiAddictionHandler()
        {
            antiAddiction = new AntiAddiction();

        }
        public static AntiAddictionHandler Instance
        {
            get
            {
                return instance;
            }
        }
        public AntiAddiction AntiAddiction
        {
            get
            {
                return antiAddiction;
            }
        }
        /// <summary>
        /// 判断是否实名
        /// </summary>
        /// <returns></returns>
        public bool IsAuthSuccess()
        {
            Log.LogNormal("========isAuthSuccess");
             // Reads Instance rather than this, which is the same object because the constructor
             // is private and only the static instance exists.
             return  Instance.AntiAddiction.IsAuthenticated();;
            
        }
        /// <summary>
        /// 验证是否实名
        /// </summary>
        /// <param name="type"></param>
        /// <param name="idCard"></param>
        /// <param name="policyMode"></param>
        public void AuthUser(string name, string idCard, int policyMode, IsAuthSuccessDelegate callback = null)
        {
            // A null argument keeps whatever callback an earlier call stored, so the result goes
            // to that earlier delegate.
            if (callback != null)
            {
                IsAuthSuccessCallback = callback;
            }

            Instance.AntiAddiction.AuthenticateUser(name, idCard, policyMode,new AntiAddictionHandlerListener(this));
        }
        public class AntiAddictionHandlerListener:AntiAddiction.AuthCallback
        {
            protected AntiAddictionHandler handler;  
            public AntiAddictionHandlerListener(AntiAddictionHandler handler)
            {
                this.handler = handler;
            }
            public void auth(bool isAuth)
            {
                // Invokes the stored delegate without a null check, so an AuthUser call must
                // already have supplied a callback. This runs on whatever thread the Java side
                // uses to call back.
                handler.IsAuthSuccessCallback.Invoke(isAuth);
                Log.LogNormal("auth ====== "+isAuth);
            }
        }
        /// <summary>
        /// 模式启动
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public bool Start(int mode,TimeDelegate callback)
        {
            // Returns true for any authenticated player, even when the trial request is refused.
            // It returns false for unauthenticated players, even when a trial actually starts.
            if (IsAuthSuccess())
            {
              

                // Trial mode is allowed only before authentication, so an authenticated trial
                // request is logged and the native timer is not started.
                if (mode == ( int)AntiNetWorkModel.TrialMode)
                {
                    Log.LogNormal("游客模式只能在未实名情况下");
                }
                else {
                    Instance.AntiAddiction.Start(mode);
                    // With a null callback the native timer still starts, but no local monitoring
                    // is set up.
                    if (callback != null)
                    {
                        if (mode == (int)AntiNetWorkModel.FormalMode)
                        {

                            // JudgeAge calls back synchronously. Only the 8-to-18 bands are
                            // monitored, so adults and players under eight start without any time
                            // checks.
                            JudgeAge((type) => {
                                if (type == AniAddictionAgeType.EightToSixteen || type == AniAddictionAgeType.SixteenToEighteen)
                                {
                                    MonitorPlayTime(callback);
                                }
                            });

                        }

                    }
                }
                return true;
            }
            else
            {
                if (mode == (int)AntiNetWorkModel.TrialMode)
                {
                    Instance.AntiAddiction.Start(mode);

                    if (callback != null)
                    {
                        PlayTrial(callback);
                    }
                    Log.LogNormal("游客模式！");
                }
                else
                {
                    Log.LogNormal("未实名，请去实名认证");
                }
                return false;
            }



        }
        /// <summary>
        /// 停止
        /// </summary>
        public void Stop()
        {
            Instance.AntiAddiction.Stop();
        }
        /// <summary>
        /// 判断年龄段
        /// </summary>
        /// <param name="type"></param>
        /// <param name="idCard"></param>
        /// <param name="policyMode"></param>
        public void JudgeAge(AgeDelegate callback)
        {
            if (Instance.AntiAddiction.IsAuthenticated() == true)
            {
                Log.LogNormal("已实名");
                int age = Instance.AntiAddiction.GetAge();
                // The bands go by whole years. Age 19 gives Adult, ages 18, 17 and 16 give
                // SixteenToEighteen, 15 down to 8 give EightToSixteen, and 7 gives UnderEight. If
                // the player is not authenticated, the callback is never invoked.
                if (age > 18)
                {
                    Log.LogNormal("已成年");
                    if (callback != null)
                    {
                        callback.Invoke(AniAddictionAgeType.Adult);
                    }
                }
                else if (age >= 16)
                {
                    Log.LogNormal("16-18岁");
                    if (callback != null)
                    {
                        callback.Invoke(AniAddictionAgeType.SixteenToEighteen);
                    }

                }
                else if (age >= 8)
                {
                    Log.LogNormal("8-16岁");
                    if (callback != null)
                    {
                        callback.Invoke(AniAddictionAgeType.EightToSixteen);
                    }
                }
                else
                {
                    Log.LogNormal("未满8岁");
                    if (callback != null)
                    {
                        callback.Invoke(AniAddictionAgeType.UnderEight);
                    }
                }
      

            }
    
        }
        /// <summary>
        /// 判断账户时间
        /// </summary>
        /// <param name="callback"></param>
        public void MonitorPlayTime(TimeDelegate callback)
        {
            if (callback!=null)
            {
                TimeCallback = callback;
            }
            // Adds another handler on every call. AutoReset keeps the timer firing each minute
            // until a check stops it.
            timer.Elapsed += JudgeTimeBeyond;
            timer.AutoReset = true;
            timer.Enabled = true;
            timer.Start();
            // Runs the first check immediately, so the caller does not wait a minute for the first
            // result.
            JudgeTimeBeyond(null, null);

        }
        public void PlayTrial(TimeDelegate callback)
        {
            if (callback != null)
            {
                TrialTimeCallback = callback;
            }
            // Same pattern as MonitorPlayTime, using the trial timer and the trial callback.
            trialTimer.Elapsed += JudgeTrialTimeBeyond;
            trialTimer.AutoReset = true;
            trialTimer.Enabled = true;
            trialTimer.Start();
            JudgeTrialTimeBeyond(null, null);
           
        }
        /// <summary>
        /// 判断时间是否超过
        /// </summary>
        private void JudgeTimeBeyond(object sender, System.Timers.ElapsedEventArgs e)
        {
            long playTotalTimeOneDay = Instance.AntiAddiction.GetDurationOfDay();
            long current = Instance.AntiAddiction.GetCurrentTime();
            // Converts the epoch to local time and then adds whole seconds. Dividing by 1000 drops
            // the milliseconds, so 1,000,999 ms becomes 1000 s.
            DateTime dt = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            DateTime currentTime = dt.AddSeconds(current / 1000);
            TimeSpan currentTimeSpan = currentTime.TimeOfDay;
            TimeSpan span = new TimeSpan(22, 0, 0);
            TimeSpan span2 = new TimeSpan(08, 00, 0);
            Log.LogNormal("现在的时间" + currentTimeSpan + "current=======" + current);

            // Only a clock reading of exactly 22:00:00 reports At22PM. Any later time, or any time
            // before 08:00, reports ForcedAt22PM. For example, 23:30 and 07:59 both report
            // ForcedAt22PM.
            if (currentTimeSpan == span)
            {
                Log.LogNormal("您的账号22点以后不能登陆并将强制下线，请明日8点以后再次登陆。");
                if (TimeCallback != null)
                {
                    TimeCallback.Invoke(AniAddictionTimeType.At22PM);
                }

                timer.Stop();
                timer.Enabled = false;
                timer.AutoReset = false;

            }
            else if (currentTimeSpan > span || currentTimeSpan < span2)
            {
                Log.LogNormal("您的账号22点以后不能登陆，请明日8点以后再次登陆。");
                if (TimeCallback != null)
                {
                    TimeCallback.Invoke(AniAddictionTimeType.ForcedAt22PM);
                }

                timer.Stop();
                timer.Enabled = false;
                timer.AutoReset = false;

            
            }
            else
            {
                Log.LogNormal(currentTime.ToString("yyyy/MM/dd HH:mm:ss:ffff") + "total ++++++++++" + playTotalTimeOneDay);
                // Limits are 10800 on holidays and 5400 otherwise, compared in the same unit
                // GetDurationOfDay returns. This branch needs an exact match, and the next one
                // handles values beyond the limit.
                if (playTotalTimeOneDay == 3 * 60 * 60 && IsHolidayByDate(currentTime) || playTotalTimeOneDay == 1.5 * 60 * 60 && !IsHolidayByDate(currentTime))
                {
                    Log.LogNormal("您的账号已达到每日游戏时间上限，已被强制下线。" + playTotalTimeOneDay);
                    if (TimeCallback != null)
                    {
                        TimeCallback.Invoke(AniAddictionTimeType.BeyondPlayMaxTime);
                    }

                    timer.Stop();
                    timer.Enabled = false;
                    timer.AutoReset = false;
                }
                else if (playTotalTimeOneDay > 3 * 60 * 60 && IsHolidayByDate(currentTime) || playTotalTimeOneDay > 1.5 * 60 * 60 && !IsHolidayByDate(currentTime))
                {
                    Log.LogNormal("您的账号已用完每日游戏时间上限，请明日8点以后再次登陆。" + playTotalTimeOneDay);
                    if (TimeCallback != null)
                    {
                        TimeCallback.Invoke(AniAddictionTimeType.ForcedOffline);
                    }

                    timer.Stop();
                    timer.Enabled = false;
                    timer.AutoReset = false;
                }
                else if (playTotalTimeOneDay == (3 * 60 * 60) - (5 * 60) && IsHolidayByDate(currentTime) || playTotalTimeOneDay == (1.5 * 60 * 60) - (5 * 60) && !IsHolidayByDate(currentTime))
                {
                    Log.LogNormal("您累计在线时间将满1.5或3小时，5分钟后将被强制下线，请您下线休息，可以适当做些身体活动。" + playTotalTimeOneDay);
                    if (TimeCallback != null)
                    {
                        TimeCallback.Invoke(AniAddictionTimeType.FiveMinBefore);
                    }

                    timer.Stop();
                    timer.Enabled = false;
                    timer.AutoReset = false;
                }


            }
        }
        private void JudgeTrialTimeBeyond(object sender, System.Timers.ElapsedEventArgs e)
        {
            long startTime = Instance.AntiAddiction.GetTrialTime();
            DateTime dtStartTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            DateTime startTimeToStart = dtStartTime.AddSeconds(startTime / 1000);
            long current = Instance.AntiAddiction.GetCurrentTime();
            DateTime dt = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            DateTime currentTime = dt.AddSeconds(current / 1000);
            TimeSpan dtFromNow = currentTime - startTimeToStart;
            double days = dtFromNow.TotalDays;
            long playTotalTimeOneDay = Instance.AntiAddiction.GetDurationOfDay();
            Log.LogNormal("当前时间===" + startTimeToStart.ToString("yyyy/MM/dd HH:mm:ss:ffff") + "开始游戏的时间=======" + currentTime.ToString("yyyy/MM/dd HH:mm:ss:ffff") + "游戏时间" + playTotalTimeOneDay + "是否同一天" + System.DateTime.Equals(startTimeToStart.Date, currentTime.Date));

            //判定是否是同一天
            if (!System.DateTime.Equals(startTimeToStart.Date, currentTime.Date))
            {
                //不等于同一天播放的是游客模式,必须重新实名才可以玩
                Log.LogNormal("对使用同一硬件设备的用户，15天内不能重复使用“游客体验模式”登陆游戏 ");
                if (TrialTimeCallback != null)
                {
                    TrialTimeCallback.Invoke(AniAddictionTimeType.TrialNeedAuth);
                }

                trialTimer.Stop();
                trialTimer.Enabled = false;
                trialTimer.AutoReset = false;

            }
            else
            {//根据国家防沉迷游戏相关法律规定，游客模式的情况下，在线游戏时长不能超过60分钟。
                // This applies on the same day only. A duration of 3600 or more ends the trial, so
                // 3599 passes and 3600 reports TrialBeyondOneHour.
                if (playTotalTimeOneDay >= 60 * 60)
                {
                    Log.LogNormal("根据国家防沉迷游戏相关法律规定，游客模式的情况下，在线游戏时长不能超过60分钟，您已被强制下线！");
                    if (TrialTimeCallback != null)
                    {
                        TrialTimeCallback.Invoke(AniAddictionTimeType.TrialBeyondOneHour);
                    }

                    trialTimer.Stop();
                    trialTimer.Enabled = false;
                    trialTimer.AutoReset = false;
                }
            }
        }

        /// <summary>
        /// 判断节假日
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public bool IsHolidayByDate(DateTime date)
        {
            bool isHoliday = false;
            DayOfWeek dayOfWeek = date.DayOfWeek;
            //暂定的2016年节假日放假方案。节假日也属于休息日
            string[] holidayLocalDate = new string[] { "0119", "0201", "0426", "0509", "0628", "0927", "1010" };
            string[] holidayDate = new string[] {
        "0101", "0124", "0127", "0128", "0129","0130", "0201", "0202", "0406","0501","0504", "0505", "0625", "0626", "0505", "1001", "1002", "1005", "1006", "1007", "1008",
            };
            int month = date.Month;
            int day = date.Day;
            string monthStr = "";
            string dayStr = "";
            if (month < 10) monthStr = "0" + month;
            else monthStr = month.ToString();
            if (day < 10) dayStr = "0" + day;
            else dayStr = day.ToString();
            // Zero-pads both parts into an MMDD key, so 5 March becomes "0305" and can match the
            // table entries.
            string dateVStr = monthStr + dayStr;
            // Any of the three tests makes the day a holiday. The order only decides which test
            // succeeds first, because the result is true either way.
            if (Array.IndexOf(holidayLocalDate, dateVStr) != -1)
                isHoliday = true;
            else if (dayOfWeek == DayOfWeek.Sunday || dayOfWeek == DayOfWeek.Saturday)
                isHoliday = true;
            else if (Array.IndexOf(holidayDate, dateVStr) != -1)
                isHoliday = true;

            Log.LogNormal("日期 =="+dateVStr+ "isHoliday" + isHoliday);
            return isHoliday;
        }
    }
}
