/*
 * A singleton holds the withdrawal URL, info and action objects, along with flags and counters
 * stored in PrefsUtils or PlayerPrefs. Init must run first. It queries the blacklist, sets
 * SecurityConst.RandomIndex and blackListLoadState, and then either opens the blacklist dialog or
 * starts InitAfterRisk. InitAfterRisk loads coin info and then goods, sets loadState, notifies the
 * encourage listener, refreshes the withdrawal record when logged in, and resets the daily
 * counters on a new date. The remaining methods read the data cached in info to answer questions
 * about eligibility, tips, sign-in and red dots.
 */
namespace Telnoza.Game.SDK
{
    using System;
    using System.Collections.Generic;
    using Torvator;
    using uframework;
    using UnityEngine;

    public class WithDrawManager : TSingleton<WithDrawManager>
    {
        public WithDrawApiUrl apiUrl;
        public WithDrawInfo info;
        public WithDrawAction action;
        public WithdrawPlatformResponse withDrawPlatform;
        /// <summary>
        /// 0 means not loaded yet, 1 means goods loaded, and -1 means the coin info or goods
        /// request failed.
        /// </summary>
        public int loadState = 0;
        /// <summary>
        /// 1 means the blacklist check passed; -1 means the user was flagged or the query failed.
        /// </summary>
        public int blackListLoadState = 0;
        /// <summary>
        /// Consumed once, right after goods finish loading, to record the daily limit.
        /// </summary>
        public bool needRecordSign = false;

        /// <summary>
        /// Defaults to true when the key has never been written.
        /// </summary>
        public static bool isNewInStall
        {
            set => PrefsUtils.SetBool("new_install", value);
            get => PrefsUtils.GetBool("new_install", true);
        }

        public static bool isLHJColding
        {
            set => PrefsUtils.SetBool("lhj_colding", value);
            get => PrefsUtils.GetBool("lhj_colding");
        }

        public static long nextLHJTime
        {
            set => PrefsUtils.SetLong("next_lhj_time", value);
            get => PrefsUtils.GetLong("next_lhj_time");
        }

        public static bool unlockGood
        {
            set => PrefsUtils.SetBool("unlock_good", value);
            get => PrefsUtils.GetBool("unlock_good");
        }

        public static int cashGameWithDrawCount
        {
            set => PrefsUtils.SetInt("cash_game_withDraw_count", value);
            get => PrefsUtils.GetInt("cash_game_withDraw_count");
        }

        public static int lastInviteesCount
        {
            set => PrefsUtils.SetInt("last_invitees_count", value);
            get => PrefsUtils.GetInt("last_invitees_count");
        }

        public static bool inviteesChange
        {
            set => PrefsUtils.SetBool("invitees_change", value);
            get => PrefsUtils.GetBool("invitees_change");
        }

        public static bool todayEnterEarnTogether
        {
            set => PrefsUtils.SetBool("today_enter_earn_together", value);
            get => PrefsUtils.GetBool("today_enter_earn_together");
        }

        public static int todayNormalWithDrawCount
        {
            set => PrefsUtils.SetInt("today_normal_withDraw_count", value);
            get => PrefsUtils.GetInt("today_normal_withDraw_count");
        }

        public static int todayRankWithDrawCount
        {
            set => PrefsUtils.SetInt("today_rank_withDraw_count", value);
            get => PrefsUtils.GetInt("today_rank_withDraw_count");
        }

        public static int todayBringNewWithDrawCount
        {
            set => PrefsUtils.SetInt("today_bring_new_withDraw_count", value);
            get => PrefsUtils.GetInt("today_bring_new_withDraw_count");
        }

        /// <summary>
        /// -1 marks a sum that has not been computed yet; GetCostedOreCount treats it as a signal
        /// to refresh.
        /// </summary>
        private int costedOreCount = -1;

        private WithDrawManager()
        {
            // The three objects are created together with the singleton, so data cached in info
            // lasts as long as the singleton.
            apiUrl = new WithDrawApiUrlImpl();
            info = new WithDrawInfoImpl();
            action = new WithDrawActionImpl();
        }

        public void Init()
        {
            info.QueryBlackList(result =>
            {
                string timeStr = result._timestamp.ToString();
                // Uses the same last-two-characters rule as the retry in RequestUtils; for
                // example, a timestamp of 12345 gives "45".
                SecurityConst.RandomIndex = timeStr.Substring(timeStr.Length - 2,
                    2);
                if (result.risk)
                {
                    blackListLoadState = -1;
                    DialogStateManager.Instance.OpenDialog<DlgBlackListState>();
                }
                else
                {
                    blackListLoadState = 1;
                    InitAfterRisk();
                }
            }, error =>
            {
                // A failed query leaves loadState unchanged and never calls InitAfterRisk.
                blackListLoadState = -1;
            });
        }

        private void InitAfterRisk()
        {
            // Goods are requested only after coin info succeeds. A failure in either step sets
            // loadState to -1 and passes the error code to OnFail.
            info.QueryCoinInfo(data => { info.GetGoods((goodsData) =>
            {
                loadState = 1;
                if (needRecordSign)
                {
                    needRecordSign = false;
                    DlgWithDrawNewState.TryRecordLimitAchieve(RecordWithdrawLimitType.day, 1);
                }
                if (Encourage.Instance.Config.encourageListener != null)
                {
                    Encourage.Instance.Config.encourageListener.OnSuccess();
                }
            }, errorcode =>
            {
                loadState = -1;
                if (Encourage.Instance.Config.encourageListener != null)
                {
                    Encourage.Instance.Config.encourageListener.OnFail(errorcode);
                }
            }); }, errorcode =>
            {
                loadState = -1;
                if (Encourage.Instance.Config.encourageListener != null)
                {
                    Encourage.Instance.Config.encourageListener.OnFail(errorcode);
                }
            });

            // The record request runs alongside the coin and goods chain and does not wait for it.
            if (LoginHelper.AlreadyLogin())
            {
                info.GetWithDrawRecord((result) =>
                {
                    info.UpdateTotalAmount();
                }, (errorcode) =>
                {
                });
            }

            // IsDateChange stores today's date as a side effect, so the reset happens only on the
            // first call of a day. A call made from elsewhere earlier that day prevents it.
            if (IsDateChange())
            {
                todayEnterEarnTogether = false;
                todayNormalWithDrawCount = 0;
                todayRankWithDrawCount = 0;
                todayBringNewWithDrawCount = 0;
            }
        }

        public void RefreshCostedOreCount()
        {
            // Sums guazi over completed goods. A null goods list leaves the cached value
            // unchanged.
            List<Goods> goodsData = TSingleton<WithDrawManager>.Instance.info.GetGoods();
            if (goodsData == null)
            {
                return;
            }

            int count = 0;
            foreach (Goods goods in goodsData)
            {
                if (goods.is_done)
                {
                    count += goods.onePremise.guazi;
                }
            }

            costedOreCount = count;
        }

        public int GetCostedOreCount()
        {
            // While goods are unavailable, the value stays -1, so every call retries the refresh.
            if (costedOreCount == -1)
            {
                RefreshCostedOreCount();
            }

            return costedOreCount;
        }

        public bool AlreadyWithDrawAnyGoods()
        {
            List<Goods> goodsData = TSingleton<WithDrawManager>.Instance.info.GetGoods();
            if (goodsData == null)
            {
                // A missing goods list is treated as if something had already been withdrawn.
                return true;
            }

            foreach (Goods goods in goodsData)
            {
                if (goods.is_done)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// All checks must pass: coins, guazi, grade, clock-in days, and for the 30 exp group no
        /// remaining wait time. A null ClockInInfo would throw at the clock_in_days check.
        /// </summary>
        private bool CanWithDraw(Goods goods)
        {
            bool result = true;
            Premise premise = goods.onePremise;
            if (TSingleton<WithDrawManager>.Instance.info.GetUserCoin() < premise.coins)
            {
                result = false;
            }

            if (TSingleton<WithDrawManager>.Instance.info.GetEnergyCount() < premise.guazi)
            {
                result = false;
            }

            if (premise.grade > TSingleton<WithDrawManager>.Instance.info.GetUserStageNum())
            {
                result = false;
            }

            ClockInInfo clockInInfo = TSingleton<WithDrawManager>.Instance.info.GetClockInInfo();
            result = result && !(clockInInfo.clock_in_days < premise.sign);
            if (TSingleton<WithDrawManager>.Instance.info.IsWithDraw30ExpGroup() &&
                TSingleton<WithDrawManager>.Instance.info.GetWithDraw30LeftTime() > 0)
            {
                result = false;
            }

            return result;
        }

        public static string ConvertToMoney(float coinNum)
        {
            // 10000 coins make one unit, and "0.##" drops trailing zeros; for example, 12345 gives
            // "1.23" and 10000 gives "1".
            return (coinNum / 10000).ToString("0.##");
        }

        public string GetWithDrawTip()
        {
            if (info == null)
            {
                return null;
            }

            List<Goods> goodsData = info.GetGoods();
            if (goodsData != null && goodsData.Count > 0)
            {
                foreach (Goods goods in goodsData)
                {
                    // This calls the Goods instance's own CanWithDraw, not the private overload in
                    // this class.
                    if (goods.CanWithDraw())
                    {
                        return "可提现";
                    }
                }
            }

            // The unlock tip is returned only when no goods can be withdrawn.
            if (unlockGood)
            {
                return "新解锁";
            }

            return null;
        }

        public bool CanWithDraw()
        {
            if (info == null)
            {
                return false;
            }

            List<Goods> goodsData = info.GetGoods();
            if (goodsData != null && goodsData.Count > 0)
            {
                foreach (Goods goods in goodsData)
                {
                    if (goods.CanWithDraw())
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public bool HasSignToday()
        {
            if (info.GetSignInfo() != null && info.GetSignInfo().today_sign)
            {
                return true;
            }

            return false;
        }

        public int GetTodaySignReward()
        {
            if (!HasSignToday() && info.GetSignRewardLists() != null)
            {
                // The reward list is indexed by sign_days modulo max_sign_days; for example, 8
                // days with a maximum of 7 gives index 1. A max_sign_days of 0 throws
                // DivideByZeroException.
                return info.GetSignRewardLists()[info.GetSignInfo().sign_days %
                                                 info.GetSignInfo().max_sign_days].coin;
            }

            return 0;
        }

        public bool IsSignLimited()
        {
            // The limit applies once sign_days reaches limit_sign_days and today's sign-in has not
            // been done.
            if (info.GetSignInfo() != null &&
                info.GetSignInfo().sign_days >= info.GetSignInfo().limit_sign_days &&
                !info.GetSignInfo().today_sign)
            {
                return true;
            }

            return false;
        }

        public string GetBonusEnterTip()
        {
            BonusGradeReward bonusGradeReward = info.GetNextBonusGradeReward();

            if (info.GetWufuList() != null && info.GetWufuList().Count > 0 &&
                bonusGradeReward != null)
            {
                // Entry requires every entry in the wufu list to have num of at least
                // upgrade_group, and the award status to be 0.
                bool canEnter = true;
                foreach (Rat_list ratList in info.GetWufuList())
                {
                    canEnter = canEnter && !(ratList.num < bonusGradeReward.upgrade_group);
                }

                canEnter = canEnter && info.GetBonusAwardStatus() == 0;
                if (canEnter)
                {
                    return "可以参与现金分红啦";
                }
            }

            // Fallback text showing today's share amount, with the number wrapped in a Unity rich
            // text color tag.
            return $"今日分红<color=#fff84d>{info.GetShareNum()}</color>元";
        }

        public EarnTogetherRedDotType GetEarnTogetherRedDotType()
        {
            // Priority order: fewer than two withdrawals gives None, then any invitee award with
            // status 1, then an invitee change, then not having entered today.
            if(info.GetWithDrawTimes() < 2) //新人不要红点
            {
                return EarnTogetherRedDotType.None;
            }
            if (info.GetLocalInviteFriendInfo() != null &&
                info.GetLocalInviteFriendInfo().invitees_award != null &&
                info.GetLocalInviteFriendInfo().invitees_award.Count > 0)
            {
                foreach (var award in info.GetLocalInviteFriendInfo().invitees_award)
                {
                    if (award.status == 1)
                    {
                        return EarnTogetherRedDotType.WithDraw;
                    }
                }
            }

            if (inviteesChange)
            {
                return EarnTogetherRedDotType.NewInvitees;
            }

            if (!todayEnterEarnTogether)
            {
                return EarnTogetherRedDotType.Simple;
            }
            return EarnTogetherRedDotType.None;
        }

        public bool IsDateChange()
        {
            string lastUpdate = PlayerPrefs.GetString("EarnTogetherLastUpdate", string.Empty);
            // Compares local dates as yyyy-MM-dd text, so the first run, with no stored value,
            // returns true.
            string nowDate = DateTime.Now.ToString("yyyy-MM-dd");
            bool dateChange = !lastUpdate.Equals(nowDate);
            if (dateChange)
            {
                PlayerPrefs.SetString("EarnTogetherLastUpdate", nowDate);
            }

            return dateChange;
        }
    }
}
