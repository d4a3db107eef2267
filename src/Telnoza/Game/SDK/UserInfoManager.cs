/*
 * Keeps per-player state in local preferences through PrefsUtils and PlayerPrefs. This covers the
 * first-active date and the active-day count, nickname lookups, backend-reported metrics, and many
 * counters and flags that reset on the first read of a new calendar day. The daily reset works
 * through IsDateChange. It compares a per-value stored date with today and, when they differ,
 * stores the current time, so later reads that day leave the value alone. Some values come from
 * WithDrawManager's info. DeleteUserInfo sends a retried delete request and then refreshes coin
 * info, and the static DropRedCoin shows a toast, dispatches a coin update event and records
 * withdraw progress.
 */
using DG.Tweening;
using Proyecto26;
using System;
using UnityEngine;
using Telnoza.Game.SDK;

namespace Telnoza.Game.SDK
{
    /// <summary>
    /// One shared instance comes through TSingleton, and the private constructor keeps outside code
    /// from creating others with new.
    /// </summary>
    public class UserInfoManager : TSingleton<UserInfoManager>
    {
        private UserInfoManager(){}

        /// <summary>
        /// Holds the first day the player was recorded, as a yyyy-MM-dd string written only once by
        /// SetUserActiveDate.
        /// </summary>
        public const string KEY_USER_ACTIVE_DATE = "KEY_USER_ACTIVE_DATE";
        /// <summary>
        /// Number of calendar days on which SetUserActiveDate ran, raised at most once per day.
        /// </summary>
        public const string KEY_USER_ACTIVE_DAYS = "KEY_USER_ACTIVE_DAYS";
        //当前的更新日期 用于横跨天数
        public const string KEY_USER_ACTIVE_DAYS_UPDATE_DATE = "KEY_USER_ACTIVE_DAYS_UPDATE_DATE";
        //用户上次的更新日期 用于横跨天数
        public const string KEY_USER_ACTIVE_DAYS_LAST_UPDATE_DATE = "KEY_USER_ACTIVE_DAYS_LAST_UPDATE_DATE";
        /// <summary>
        /// Each constant below names the stored date that IsDateChange checks for one daily value,
        /// and the value itself lives under a separate key in its property. Keep each date key
        /// distinct: if two values shared one, the first read of the day would consume the change
        /// and the other would never reset.
        /// </summary>
        public const string KEY_TIMES_VIDEO_DIAMOND = "GetDiamondLastUpdateDate";
        public const string KEY_TIMES_VIDEO_COIN = "GetCoinLastUpdateDate";
        public const string KEY_TIMES_VIDEO_SHIP = "GetShipLastUpdateDate";
        public const string KEY_TIMES_BIG_GIFT_BOX = "GetBigGiftBoxLastUpdateDate";
        public const string KEY_TIMES_GIFT_BOX = "GetGiftBoxLastUpdateDate";
        public const string KEY_TIMES_VIDEO_DOUBLE_ATTACK = "GetDoubleAttackLastUpdateDate";
        public const string KEY_TIMES_VIDEO_AUTO_MERGE = "GetAutoMergeLastUpdateDate";
        public const string KEY_TIMES_VIDEO_AUTO_FIGHTER_SKILL = "GetAutoFighterSkillLastUpdateDate";
        public const string KEY_TIMES_SUPRISE_BOX = "GetSupriseBoxLastUpdateDate";
        public const string KEY_TIMES_UFO_REWARD = "GetUFORewardLastUpdateDate";
        public const string KEY_USER_LEVEL_COUNT_TODAY = "GetUserLevelCountTodayLastUpdateDate";
        public const string KEY_USER_SHOW_UNUSUSAL_GIFTBOX_TIMES = "GetShowTimesUnusualGiftBoxLastUpdateDate";
        public const string KEY_USER_SHOW_UNUSUSAL_GIFTBOX = "GetShowUnusualGiftBoxLastUpdateDate";
        public const string KEY_USER_HAS_GET_UNUSUSAL_GIFTBOX = "GetHasGetUnusualGiftBoxLastUpdateDate";
        public const string KEY_USER_HAS_SHOW_HOT_FRAG_GUIDE = "GetHasShowHotFragmentGuideLastUpdateDate";
        public const string KEY_USER_SHOW_UFO = "GetShowUFOLastUpdateDate";
        public const string KEY_TIMES_GET_HOT_FRAGMENT = "GetHotFragmentLastUpdateDate";
        public const string KEY_DOUBLE_ELEVEN_CLICK_GOHEAD = "GetDoubleElevenClickGoheadUpdateDate";
        public const string KEY_DOUBLE_ELEVEN_CLICK_GET = "GetDoubleElevenClickGetUpdateDate";
        public const string KEY_TIMES_COUPON_VIDEO = "GetCouponVideoLastUpdateDate";
        public const string KEY_TIMES_COUPON_KUAISHOU = "GetCouponKuaiShouLastUpdateDate";
        public const string KEY_TIMES_ZG_AUTO_POPUP = "GetZGAutoPopupLastUpdateDate";
        public const string KEY_TIMES_ZG_ACTION = "GetZGActionLastUpdateDate";

        /// <summary>
        /// Plain in-memory fields, not stored in preferences, so they are false in a new instance
        /// until other code sets them.
        /// </summary>
        public bool IsTodayVideoLimitOfBackend;
        public bool IsCouponVideoLimitOfBackend;
        public bool IsCashGameVideoLimitOfBackend;


        /// <summary>
        /// Static, so it needs no instance: an optional queued toast showing the count, then one of
        /// two update events, then the count is added to the redCoin withdraw-limit progress.
        /// </summary>
        public static void DropRedCoin(int count, bool showToast = true, bool isLot = true, Vector3 fromPos = default,
            bool showFly = true)
        {
            if (showToast)
            {
                MonoSingletonBase<ToastUtils>.Instance.ShowQueue($"获得红包币X{count}");
            }

            // When showFly is true the animated update event is dispatched; otherwise the non-ANIM
            // update event is dispatched.
            if (showFly)
                TSingleton<EventManager>.Instance.DispatchEvent(EncourageEventDefine.UPDATE_REDPACKET_COIN_ANIM);
            else
                TSingleton<EventManager>.Instance.DispatchEvent(EncourageEventDefine.UPDATE_REDPACKET_COIN);

            // Runs whether or not a toast or animation was shown, so every call counts toward the
            // limit.
            DlgWithDrawNewState.TryRecordLimitAchieve(RecordWithdrawLimitType.redCoin, count);
        }

        //临时的用户昵称
        public string GetUserLocalName() {
            var localName = "";
            // The placeholder is generated only once. Random.Range with int bounds excludes the
            // upper bound, so the suffix is a five-digit number from 10000 to 99999, stored with
            // the prefix and reused on every later call.
            if (!PlayerPrefs.HasKey("LocalName"))
            {
                string name = UnityEngine.Random.Range(10000, 100000).ToString();
                PlayerPrefs.SetString("LocalName", "【玩家】" + name);
            }
            
            // Logged-in players get LoginHelper's nickname with the stored placeholder passed as
            // the argument; otherwise the placeholder itself is returned.
            if (LoginHelper.AlreadyLogin())
            {
                localName = LoginHelper.GetNickName(PlayerPrefs.GetString("LocalName"));
            }
            else
            {
                localName = PlayerPrefs.GetString("LocalName");
            }

            return localName;
        }

        //用户昵称
        public string GetUserName()
        {
            // Always goes through LoginHelper, passing a fixed guest label rather than the local
            // placeholder that GetUserLocalName uses.
            return LoginHelper.GetNickName("游客登录");
        }
        
        public string GetUserImage()
        {
            return LoginHelper.GetHeadUrl();
        }

        public void SetUserName(string name)
        {
            LoginHelper.SetNickName(name);
        }

        //记录当前登陆日期 只记录活跃的第一天日期
        public void SetUserActiveDate() {
            // Only the first call ever writes this date, so later calls keep the original
            // first-active day.
            if (string.IsNullOrEmpty(PrefsUtils.GetString(KEY_USER_ACTIVE_DATE, "")))
            {
                string currentDate = DateTime.Now.ToString("yyyy-MM-dd");
                PrefsUtils.SetString(KEY_USER_ACTIVE_DATE, currentDate);
            }
            
            // Must be read before IsDateChange, because that call overwrites this key with the
            // current time. The earlier value read here is what gets copied into the last-update
            // key.
            var lastUpdateDate = PrefsUtils.GetString(KEY_USER_ACTIVE_DAYS_UPDATE_DATE, "");
            
            // True at most once per calendar day, however many calls happen that day, so the
            // active-day count rises by one per day.
            if (IsDateChange(KEY_USER_ACTIVE_DAYS_UPDATE_DATE))
            {
                PrefsUtils.AddInt(KEY_USER_ACTIVE_DAYS, 1);
                PrefsUtils.SetString(KEY_USER_ACTIVE_DAYS_LAST_UPDATE_DATE,lastUpdateDate);
            }
        }

        //用户昨天是否活跃过
        public bool IsUserYesterdayActive()
        {
            // Exact string comparison with yesterday in yyyy-MM-dd form. The value is empty when
            // SetUserActiveDate has never copied a date, which gives false.
            var lastUpdateDate = PrefsUtils.GetString(KEY_USER_ACTIVE_DAYS_LAST_UPDATE_DATE, "");
            var yesterday = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");
            return lastUpdateDate.Equals(yesterday);
        }

        /// <summary>
        /// 是否是新进用户
        /// </summary>
        /// <returns></returns>
        public bool IsUserActiveDate()
        {
            // True only on the day the player was first recorded; empty storage gives false.
            var lastDate = PrefsUtils.GetString(KEY_USER_ACTIVE_DATE, "");
            var currentDate = DateTime.Now.ToString("yyyy-MM-dd");
            
            return lastDate.Equals(currentDate);
        }

        public string GetUserActiveDate()
        {
            return PrefsUtils.GetString(KEY_USER_ACTIVE_DATE, "");
        }

        /// <summary>
        /// 是否验证过玩家数据
        /// </summary>
        public bool HasVerifiedCloud
        {
            // Reads false until something sets it.
            get => PrefsUtils.GetBool("UserHasVerifiedCloud", false);
            set => PrefsUtils.SetBool("UserHasVerifiedCloud", value);
        }

        public int GetUserActiveTotalDays()
        {
            // Counts days seen by SetUserActiveDate, unlike GetUserActiveDays, which derives from
            // WithDrawManager's open time.
            return PrefsUtils.GetInt(KEY_USER_ACTIVE_DAYS);
        }
        
        public int GetUserActiveDays()
        {
            // Treats the open time as seconds, 86400 per day, and the int cast truncates: an open
            // time of 200000 gives 2 days.
            var date =  TSingleton<WithDrawManager>.Instance.info.GetOpenTime();
            return (int)(date/86400);
        }

        /// <summary>
        /// This and the metric properties below read and write straight through to preferences with
        /// no daily reset; a set replaces the stored value.
        /// </summary>
        public float LtvTotal
        {
            get => PrefsUtils.GetFloat("UserLtvTotal");
            set => PrefsUtils.SetFloat("UserLtvTotal",value);
        }
        
        /// <summary>
        /// 用户上次获取到的30天内rdau
        /// </summary>
        public int UserLastRdau30d
        {
            get => PrefsUtils.GetInt("UserLastRdau30d");
            set => PrefsUtils.SetInt("UserLastRdau30d",value);
            
        }
        
        public float UserM3dVideoEcpm
        {
            get => PrefsUtils.GetFloat("UserM3dVideoEcpm");
            set => PrefsUtils.SetFloat("UserM3dVideoEcpm",value);
        }

        public int GetWufuTotalCount()
        {
            int result = 0;
            var datas = TSingleton<WithDrawManager>.Instance.info.GetWufuList();
            
            // A null or empty list returns 0 before the loop.
            if(datas == null || datas.Count == 0) return 0;
            
            foreach (var data in datas)
            {
                // Only positive entries add up: nums 3, 0, -2 and 4 give 7.
                if(data.num > 0) result += data.num;
            }
          
            return result;
        }
        

        /// <summary>
        /// Persisted video counters with no daily reset. UserYesterdayVideoCount is only stored
        /// here, never derived, so callers must fill it.
        /// </summary>
        public int UserTotalVideoOfBackend
        {
            get => PrefsUtils.GetInt("UserTotalVideoOfBackend");
            set => PrefsUtils.SetInt("UserTotalVideoOfBackend", value);
        }

        public int UserTotalVideoCount
        {
            get => PrefsUtils.GetInt("UserTotalVideoCount");
            set => PrefsUtils.SetInt("UserTotalVideoCount", value);
        }
        
        public int UserYesterdayVideoCount
        {
            get => PrefsUtils.GetInt("UserYesterdayVideoCount");
            set => PrefsUtils.SetInt("UserYesterdayVideoCount", value);
        }
        
        /// <summary>
        /// Daily-reset pattern used by many properties below: the getter first calls IsDateChange
        /// on its own date key and zeroes the count when the day changed, then returns it. The
        /// setter never touches the date key, so increments should read first. On a new day,
        /// UserCouponVideoCount++ reads 0 after the reset and writes 1, whereas a bare set made
        /// before any read that day would be zeroed by the next get.
        /// </summary>
        public int UserCouponVideoCount
        {
            get
            {
                if(IsDateChange(KEY_TIMES_COUPON_VIDEO)) PrefsUtils.SetInt("UserCouponVideoCount", 0);
                return PrefsUtils.GetInt("UserCouponVideoCount");
            }
            set => PrefsUtils.SetInt("UserCouponVideoCount", value);
        }
        
        public int UserCouponKuaiShouCount
        {
            get
            {
                if(IsDateChange(KEY_TIMES_COUPON_KUAISHOU)) PrefsUtils.SetInt("UserCouponKuaiShouCount", 0);
                return PrefsUtils.GetInt("UserCouponKuaiShouCount");
            }
            set => PrefsUtils.SetInt("UserCouponKuaiShouCount", value);
        }

        
        
        /// <summary>
        /// Same daily reset, each with its own date key.
        /// </summary>
        public int UserZGAutoPopupCount
        {
            get
            {
                if(IsDateChange(KEY_TIMES_ZG_AUTO_POPUP)) PrefsUtils.SetInt("UserZGAutoPopupCount", 0);
                return PrefsUtils.GetInt("UserZGAutoPopupCount");
            }
            set => PrefsUtils.SetInt("UserZGAutoPopupCount", value);
        }
        
        public int UserZGNoActionCount
        {
            get
            {
                if(IsDateChange(KEY_TIMES_ZG_ACTION)) PrefsUtils.SetInt("UserZGNoActionCount", 0);
                return PrefsUtils.GetInt("UserZGNoActionCount");
            }
            set => PrefsUtils.SetInt("UserZGNoActionCount", value);
        }

        public string UserInviteCode
        {
            // Empty string when no invite code has been stored.
            get => PrefsUtils.GetString("UserShareInviteCode","");
            set => PrefsUtils.SetString("UserShareInviteCode",value);
        }
        
        public bool EnableUserInvite
        {
            get => PrefsUtils.GetBool("EnableUserInvite");
            set => PrefsUtils.SetBool("EnableUserInvite", value);
        }
        
        public bool IsForbiddenIp
        {
            // Defaults to true when never stored, so the IP counts as forbidden until a value is
            // written.
            get => PrefsUtils.GetBool("IsForbiddenIp",true);
            set => PrefsUtils.SetBool("IsForbiddenIp",value);
        }
        
        /// <summary>
        /// 关卡完成计数
        /// </summary>
        public int UserLevelCountToday
        {
            // Level completions for today, zeroed on the first read of a new day.
            get
            {
                if(IsDateChange(KEY_USER_LEVEL_COUNT_TODAY)) PrefsUtils.SetInt("UserLevelCountToday", 0);
                return PrefsUtils.GetInt("UserLevelCountToday");
            }
            set => PrefsUtils.SetInt("UserLevelCountToday", value);
        }
        /// <summary>
        /// 获取用户已获取砖石次数（视频）
        /// </summary>
        public int GetDiamondTimesByVideo
        {
            get
            {
                if(IsDateChange(KEY_TIMES_VIDEO_DIAMOND)) PrefsUtils.SetInt("GetDiamondTimesByVideo", 0);
                return PrefsUtils.GetInt("GetDiamondTimesByVideo");
            }
            set => PrefsUtils.SetInt("GetDiamondTimesByVideo", value);
        }

        public int GetCoinTimesByVideo
        {
            get
            {
                if(IsDateChange(KEY_TIMES_VIDEO_COIN)) PrefsUtils.SetInt("GetCoinTimesByVideo", 0);
                return PrefsUtils.GetInt("GetCoinTimesByVideo");
            }
            set => PrefsUtils.SetInt("GetCoinTimesByVideo", value);
        }

        public int GetShipTimesByVideo
        {
            get
            {
                if(IsDateChange(KEY_TIMES_VIDEO_SHIP)) PrefsUtils.SetInt("GetShipTimesByVideo", 0);
                return PrefsUtils.GetInt("GetShipTimesByVideo");
            }
            set => PrefsUtils.SetInt("GetShipTimesByVideo", value);
        }

        /// <summary>
        /// Unlike the surrounding counters, these three have no date check and keep accumulating
        /// across days.
        /// </summary>
        public int GetBigGiftBoxTimes
        {
            get => PrefsUtils.GetInt("GetBigGiftBoxTimes");
            set => PrefsUtils.SetInt("GetBigGiftBoxTimes", value);
        }

        public int GetGiftBoxTimes
        {
            get => PrefsUtils.GetInt("GetGiftBoxTimes");
            set => PrefsUtils.SetInt("GetGiftBoxTimes", value);
        }

        public int GetSupriseBoxTimes
        {
            get => PrefsUtils.GetInt("GetSupriseBoxTimes");
            set => PrefsUtils.SetInt("GetSupriseBoxTimes", value);
        }

        /// <summary>
        /// Daily-reset UFO reward count, using the same read-then-write rule as the other counters.
        /// </summary>
        public int GetUFORewardTimes
        {
            get
            {
                if(IsDateChange(KEY_TIMES_UFO_REWARD)) PrefsUtils.SetInt("GetUFORewardTimes", 0);
                return PrefsUtils.GetInt("GetUFORewardTimes");
            }
            set => PrefsUtils.SetInt("GetUFORewardTimes", value);
        }
        
        public int GetDoubleAttackTimesByVideo
        {
            get
            {
                if(IsDateChange(KEY_TIMES_VIDEO_DOUBLE_ATTACK)) PrefsUtils.SetInt("GetDoubleAttackTimesByVideo", 0);
                return PrefsUtils.GetInt("GetDoubleAttackTimesByVideo");
            }
            set => PrefsUtils.SetInt("GetDoubleAttackTimesByVideo", value);
        }
        public int GetAutoMergeTimesByVideo
        {
            get
            {
                if(IsDateChange(KEY_TIMES_VIDEO_AUTO_MERGE)) PrefsUtils.SetInt("GetAutoMergeTimesByVideo", 0);
                return PrefsUtils.GetInt("GetAutoMergeTimesByVideo");
            }
            set => PrefsUtils.SetInt("GetAutoMergeTimesByVideo", value);
        }
        public int GetAutoFighterSkillTimesByVideo
        {
            get
            {
                if(IsDateChange(KEY_TIMES_VIDEO_AUTO_FIGHTER_SKILL)) PrefsUtils.SetInt("GetAutoFighterSkillTimesByVideo", 0);
                return PrefsUtils.GetInt("GetAutoFighterSkillTimesByVideo");
            }
            set => PrefsUtils.SetInt("GetAutoFighterSkillTimesByVideo", value);
        }

        /// <summary>
        /// Daily-reset count of how often the unusual gift box was shown.
        /// </summary>
        public int UnusualGiftBoxShowTimes
        {
            get { 
                if (IsDateChange(KEY_USER_SHOW_UNUSUSAL_GIFTBOX_TIMES)) PrefsUtils.SetInt("UnusualGiftBoxShowTimes", 0);
                return PrefsUtils.GetInt("UnusualGiftBoxShowTimes"); 
            }
            set => PrefsUtils.SetInt("UnusualGiftBoxShowTimes", value);
        }
        
        public bool HasUnusualGiftBoxGetToday
        {
            get {
                // Boolean form of the daily reset: the flag goes back to false on the first read
                // of a new day.
                if (IsDateChange(KEY_USER_HAS_GET_UNUSUSAL_GIFTBOX)) PrefsUtils.SetBool("HasUnusualGiftBoxGetToday", false);
                return PrefsUtils.GetBool("HasUnusualGiftBoxGetToday", false); }
            set => PrefsUtils.SetBool("HasUnusualGiftBoxGetToday", value);
        }

        public bool HasShowHotFragmentGuide
        {
            get
            {
                // Same reset for the guide flag, so the guide counts as not shown again on each
                // new day.
                if(IsDateChange(KEY_USER_HAS_SHOW_HOT_FRAG_GUIDE)) PrefsUtils.SetBool("HasShowHotFragmentGuide", false); 
                return PrefsUtils.GetBool("HasShowHotFragmentGuide",false);
            }
            set => PrefsUtils.SetBool("HasShowHotFragmentGuide",value);
        }
        
        public int UserGetHotFragmentTimes
        {
            get
            {
                if (IsDateChange(KEY_TIMES_GET_HOT_FRAGMENT)) PrefsUtils.SetInt("UserGetHotFragmentTimes",0);
                return PrefsUtils.GetInt("UserGetHotFragmentTimes");
            }
            set => PrefsUtils.SetInt("UserGetHotFragmentTimes", value);
        }

        /// <summary>
        /// Stored under the key "UnusualGiftBoxCDEndTime", which differs from the property name;
        /// changing the key would lose saved values. It is an int whose units are set by callers.
        /// </summary>
        public int UnusualGiftBoxColdEndTime
        {
            get => PrefsUtils.GetInt("UnusualGiftBoxCDEndTime");
            set => PrefsUtils.SetInt("UnusualGiftBoxCDEndTime", value);
        }
        
        public float UFORemainShowTime
        {
            get { 
                // Remaining show time returns to 0 on the first read of a new day.
                if (IsDateChange(KEY_USER_SHOW_UFO)) PrefsUtils.SetFloat("UFORemainShowTime", 0);
                return PrefsUtils.GetFloat("UFORemainShowTime"); 
            }
            set => PrefsUtils.SetFloat("UFORemainShowTime", value);
        }

        /// <summary>
        /// Compares only the date parts of local times: stored 23:59 yesterday and now 00:01 today
        /// differ, so it returns true and stores now, and a second call that day returns false.
        /// Because the check is also a write, only the first caller on a changed day sees true.
        /// </summary>
        public bool IsDateChange(string key)
        {
            var todayTime = PrefsUtils.GetDateTime(key);
            bool result = DateTime.Now.Date != todayTime.Date;
            if (result)
            {
                PrefsUtils.SetDateTime(key, DateTime.Now);
            }
            return result;
        }

        public int UserClickGoHeadToay
        {
            get {
                // Daily click counters, each with its own date key and the same reset on first
                // read.
                if (IsDateChange(KEY_DOUBLE_ELEVEN_CLICK_GOHEAD)) PrefsUtils.SetInt("UserClickGoHeadToay",0);
                return PrefsUtils.GetInt("UserClickGoHeadToay"); 
            }
            set => PrefsUtils.SetInt("UserClickGoHeadToay", value);
        }
        
        public int UserClickGetToday
        {
            get
            {
                if (IsDateChange(KEY_DOUBLE_ELEVEN_CLICK_GET)) PrefsUtils.SetInt("UserClickGetToday",0);
                return PrefsUtils.GetInt("UserClickGetToday");
            }
            set => PrefsUtils.SetInt("UserClickGetToday", value);
        }

        #region 删除玩家数据

        /// <summary>
        /// 删除玩家数据
        /// </summary>
        public void DeleteUserInfo()
        {
            // On failure the request is retried up to 5 times, one second apart, through
            // RestClient's RequestHelper.
            var retryRequest = new RequestHelper
            {
                Uri = TSingleton<WithDrawManager>.Instance.apiUrl.GetDeleteUserInfoUrl(),
                Retries = 5,
                RetrySecondsDelay = 1,
            };
            // The callback checks only whether an exception occurred; the response body is not
            // inspected, and on failure nothing further happens.
            RequestUtils.Delete("delete_user_info",retryRequest,(Exception, ResponseHelper) =>
            {
                if (Exception == null)
                {
                    // Both handlers are empty, so the refreshed data and any error code are
                    // ignored here.
                    TSingleton<WithDrawManager>.Instance.info.QueryCoinInfo((data) =>
                    {
                    }, (errorcode) =>
                    {
                    });


                }
            });
        }

        #endregion
    }
}
