/*
 * Keeps a client-side cache of a reward and withdrawal backend and sends the signed requests that
 * refresh it. QueryCoinInfo fills the central cached response, which almost every getter and task
 * lookup reads. It also mirrors several counters into PlayerPrefs and pushes flags into
 * UserInfoManager and OnlineRedPacketManager. GetGoods, GetWithDrawRecord, GetInviteFriendInfo and
 * QueryLimitCashGoods each fill their own cached result, which the goods, order-total, invite and
 * limit-cash helpers then read. Reward requests (AddCoin, AddMergeRedCoin,
 * GetChapterRedCoinReward, HitColorEgg) patch pieces of the central cache in place rather than
 * re-querying. Every request reports non-zero server codes through onFail with that code, and
 * transport errors as 999.
 */
using System.Collections.Generic;
using Telnoza.Game.SDK;
using Newtonsoft.Json;
using UnityEngine;
using Proyecto26;

public class WithDrawInfoImpl : WithDrawInfo
{
    /// <summary>
    /// Set only by GetGoods: true when more than one goods has amount 30 and is_show false. Until
    /// GetGoods succeeds it stays false, which changes the branches taken in GetNextGoods and
    /// GetCommonGood.
    /// </summary>
    private bool isWithDraw30ExpGroup;
    /// <summary>
    /// Last successful query_coin response. It is replaced wholesale by QueryCoinInfo and patched
    /// field by field by the reward and task-update methods. Before the first query, getters return
    /// whatever a freshly constructed QueryCoinResult holds.
    /// </summary>
    private QueryCoinResult result = new QueryCoinResult();
    /// <summary>
    /// Last successful goods response. GetNextGoods, the 500/1000-amount checks and GetCommonGood
    /// scan its goods list, and the countdown reads its remain_seconds.
    /// </summary>
    private GoodsResult goodResult = new GoodsResult();
    private QueryInviteResult inviteResult = new QueryInviteResult();
    /// <summary>
    /// Filled by GetInviteFriendInfo. IsInviteWithDrawLimit compares its today count and limit.
    /// </summary>
    private InviteListInfoResult inviteListInfoResult = new InviteListInfoResult();
    private GoodsResult inviteGoodsResult = new GoodsResult();
    /// <summary>
    /// Order history from GetWithDrawRecord. UpdateTotalAmount sums it, so that method has nothing
    /// to do until a record query has succeeded.
    /// </summary>
    OrderQueryResult orderResult = new OrderQueryResult();
    /// <summary>
    /// Goods of type 5 from QueryLimitCashGoods. DrawLimitCash, ResetLimitCashInfo and
    /// SetLimitCashGoodDone change the remain_amount and is_done of these cached goods locally.
    /// </summary>
    GoodsResult limitCashGoodsResult = new GoodsResult();
    /// <summary>
    /// Written from two places: QueryCoinInfo sets the amount and begin time, and DrawLimitCash
    /// overwrites the amount. ResetLimitCashInfo sets the amount back to 0, which
    /// SetLimitCashGoodDone treats as nothing drawn.
    /// </summary>
    private LimitCashResult limitCashResult = new LimitCashResult();
    
    /// <summary>
    /// This property and the ones below are stored in PlayerPrefs rather than in fields. Their
    /// values therefore survive restarts and read as 0 until first written.
    /// </summary>
    int userCoin
    {
        get
        {
            return PlayerPrefs.GetInt("userCoin", 0);
        }
        set
        {
            PlayerPrefs.SetInt("userCoin", value);
        }
    }

    int energyCount
    {
        get
        {
            return PlayerPrefs.GetInt("userEnergyCount", 0);
        }
        set
        {
            PlayerPrefs.SetInt("userEnergyCount", value);
        }
    }

    int stageNum
    {
        get
        {
            return PlayerPrefs.GetInt("stageNum", 0);
        }
        set
        {
            PlayerPrefs.SetInt("stageNum", value);
        }
    }

    int userPgGrade
    {
        get
        {
            return PlayerPrefs.GetInt("userPgGrade", 0);
        }
        set
        {
            PlayerPrefs.SetInt("userPgGrade", value);
        }
    }

    int userShipLevel
    {
        get
        {
            return PlayerPrefs.GetInt("userShipLevel", 0);
        }
        set
        {
            PlayerPrefs.SetInt("userShipLevel", value);
        }
    }

    /// <summary>
    /// Holds the raw server value. GetShareRate divides it by 100 before exposing it.
    /// </summary>
    float shareRate
    {
        get
        {
            return PlayerPrefs.GetFloat("share_rate", 0);
        }
        set
        {
            PlayerPrefs.SetFloat("share_rate", value);
        }
    }

    /// <summary>
    /// Sum of the premise coins of all done goods, recomputed by UpdateRedCoinConsume. It is
    /// reported as "consume" with every red-coin usage record.
    /// </summary>
    int redCoinConsume
    {
        get
        {
            return PlayerPrefs.GetInt("redCoinConsume", 0);
        }
        set
        {
            PlayerPrefs.SetInt("redCoinConsume", value);
        }
    }

    /// <summary>
    /// Withdrawn total, either accumulated by AddTotalAmount or recomputed from orders by
    /// UpdateTotalAmount.
    /// </summary>
    int totalAmount {
        get
        {
            return PlayerPrefs.GetInt("WithDrawTotalAmount", 0);
        }
        set
        {
            PlayerPrefs.SetInt("WithDrawTotalAmount", value);
        }
    }

    /// <summary>
    /// Written once, from the first successful query_coin server_time. GetCurrentDay counts days
    /// from it, and 0 means it has not been set yet.
    /// </summary>
    long firstEnterAppTime
    {
        get
        {
            return Telnoza.Game.SDK.PrefsUtils.GetLong("first_enter_app_time", 0);
        }
        set
        {
            Telnoza.Game.SDK.PrefsUtils.SetLong("first_enter_app_time", value);
        }
    }

    public bool IsWithDraw30ExpGroup()
    {
        return isWithDraw30ExpGroup;
    }


    /// <summary>
    /// Seconds left come from the goods response and are counted down locally by
    /// UpdateWithDraw30LeftTime, not re-fetched.
    /// </summary>
    public float GetWithDraw30LeftTime()
    {
        return goodResult.remain_seconds;
    }
    
    public bool IsWithDraw30ExpAllDone()
    {
        return goodResult.daily_cash_total_finish;
    }
    

    public void QueryCoinInfo(Telnoza.Game.SDK.onSuccess<QueryCoinResult> onSuccess, onFail onFail)
    {
        // The request is set up for up to 5 retries, 1 second apart, before the error callback
        // reports 999.
        RequestHelper req = new RequestHelper()
        {
            Uri = WithDrawManager.Instance.apiUrl.GetQueryCoinUrl(),
            Retries = 5,
            RetrySecondsDelay = 1f
        };
        RequestUtils.Get<QueryCoinResult>("query_coin", req, res =>
        {
            if (res.error_code == 0)
            {
                // The response must be cached before the HasDailyEnergyReward and
                // GetDailyEnergyCount calls below, and before UpdateTaskState and
                // SyncRedpacketTask, because all of them read this.result rather than res.
                this.result = res;
                AdvertisementHelper.SetColdRewardTime(res.ad_cold_time);
                // Only the amount and begin time are copied into limitCashResult, so that object
                // stays alive for code already holding it through GetLimitCashResult.
                limitCashResult.limited_withdraw_amount = res.limited_withdraw_amount;
                limitCashResult.begin_draw_time = res.begin_draw_time;

                this.userCoin = res.user_coin;
                this.energyCount = res.user_energy;
                this.stageNum = res.user_grade;
                this.shareRate = res.share_rate;
                this.userPgGrade = res.user_pg_grade;
                this.userShipLevel = res.user_ship_level;
                // Any count of 1 or more marks the user as verified, and 0 clears the flag.
                UserInfoManager.Instance.HasVerifiedCloud = res.id_card_count >= 1;
                UserInfoManager.Instance.EnableUserInvite = res.enable_invite;
                UserInfoManager.Instance.IsForbiddenIp = res.is_forbidden_ip;
                // These flags are inverted: true means the backend leaves no remaining daily count
                // for that energy type, and also true when the type is absent from
                // add_energy_limit.
                UserInfoManager.Instance.IsTodayVideoLimitOfBackend = !HasDailyEnergyReward("ads_normal");
                UserInfoManager.Instance.IsCouponVideoLimitOfBackend = !HasDailyEnergyReward("ads_ticket");
                UserInfoManager.Instance.IsCashGameVideoLimitOfBackend = !HasDailyEnergyReward("ads_cashrace");
                UserInfoManager.Instance.UserCouponVideoCount = GetDailyEnergyCount("ads_ticket");
                PrefsUtils.SetBool("today_clock_in", res.clock_in_info.today_clock_in);
                
                UpdateTaskState();
                SyncRedpacketTask();

                // Listeners are told about the new coin values before the caller's onSuccess runs.
                EventManager.Instance.DispatchEvent(EncourageEventDefine.UPDATE_REDPACKET_COIN, null);
                onSuccess(res);
                // The clock-in check runs after onSuccess, so the caller sees clock_in_info as it
                // was before the automatic clock-in. Clock-in failures are ignored, and a later
                // query retries it.
                if (!result.clock_in_info.today_clock_in) {
                    WithDrawManager.Instance.action.ClockIn(data => {
                        // The clock-in reply patches only clock_in_info in the cache and sets the
                        // manager's needRecordSign flag.
                        result.clock_in_info = data.clock_in_info;
                        WithDrawManager.Instance.needRecordSign = true;
                    }, errorcode => {
                    });
                }
                // Keeps the earliest server time seen, so later queries never move the day count
                // in GetCurrentDay.
                if (this.firstEnterAppTime == 0) {
                    this.firstEnterAppTime = res.server_time;
                }
            }
            else
            {
                onFail(res.error_code);
            }
        }, err =>
        {
            onFail(999);
        });
    }

    /// <summary>
    /// Copies the do_cnt of the task named "redpacket_ufo" from other_task_list into PlayerPrefs.
    /// If several tasks share that name, the last one wins; a missing list leaves the stored count
    /// unchanged.
    /// </summary>
    public void UpdateTaskState() {
        if (result.other_task_list == null) {
            return;
        }
        foreach (NormalTask task in result.other_task_list) {
            if(task.name.Equals("redpacket_ufo")) {
                PlayerPrefs.SetInt("ufo_red_redpacket_count", task.do_cnt);
            }
        }
    }

    public void GetGoods(Telnoza.Game.SDK.onSuccess<GoodsResult> onSuccess, onFail onFail)
    {
        // Signing pattern shared by the request methods below. Nonce, timestamp and any request
        // fields go in first, the signature is computed over that dictionary, and only then is
        // _sign added. A field added after CreateSignV2 would be sent unsigned.
        Dictionary<string, object> b = new Dictionary<string, object>();
        b.Add("_nounce", WBodyBase.GetRandom());
        b.Add("_timestamp", WithdrawUtil.GetTimeStamp());
        string sign = CreateSignUtil.CreateSignV2(b);
        b.Add("_sign", sign);
        // Unlike the POST methods, the signed payload here travels as a "data" query parameter
        // built from the request body object. The body object is also handed to RequestUtils.Get.
        var requestData = new WithDrawRequestBodyV2(b);
        RequestHelper req = new RequestHelper()
        {
            Uri = WithDrawManager.Instance.apiUrl.GetGoodsUrl(),
            Params = new Dictionary<string, string> {
                { "data", requestData.data}
            },
            Retries = 5,
            RetrySecondsDelay = 1f
        };
        
        RequestUtils.Get<GoodsResult, GoodsResult>("goods", req, requestData, res =>
        {
            if (res.error_code == 0)
            {
                goodResult = res;
                int num = 0;
                // Counts goods with amount 30 that are not shown. For example, two such goods make
                // the flag true, while one makes it false.
                foreach (Goods i in goodResult.goods) {
                    if (i.amount == 30 && !i.is_show) {
                        num++;
                    }
                }
                isWithDraw30ExpGroup = num > 1;
                // The consume total is rebuilt from this response before onSuccess, so callers
                // read an up-to-date GetRedCoinConsume.
                UpdateRedCoinConsume(res.goods);
                onSuccess(res);
            }
            else
            {
                onFail(res.error_code);
            }
        }, err =>
        {
            onFail(999);
        });
    }
    
    public void GetWithDrawRecord(Telnoza.Game.SDK.onSuccess<OrderQueryResult> onSuccess, onFail onFail)
    {
        Dictionary<string, object> b = new Dictionary<string, object>();
        b.Add("_nounce", WBodyBase.GetRandom());
        b.Add("_timestamp", WithdrawUtil.GetTimeStamp());
        string sign = CreateSignUtil.CreateSignV2(b);
        b.Add("_sign", sign);
        // Signed the same way as GetGoods, also passed as a "data" query parameter. Only the
        // cached orderResult is updated; the total amount is recomputed only when
        // UpdateTotalAmount is called.
        var requestData = new WithDrawRequestBodyV2(b);
        RequestHelper req = new RequestHelper()
        {
            Uri = WithDrawManager.Instance.apiUrl.GetWithDrawUrl(),
            Params = new Dictionary<string, string> {
                { "data", requestData.data}
            },
            Retries = 5,
            RetrySecondsDelay = 1f
        };
        
        RequestUtils.Get<OrderQueryResult, OrderQueryResult>("order_record", req, requestData, res =>
        {
            if (res.error_code == 0)
            {
                orderResult = res;
                onSuccess(res);
            }
            else
            {
                onFail(res.error_code);
            }
        }, err =>
        {
            onFail(999);
        });
    }
    
    public List<SignReward> GetSignRewardLists()
    {
        return result.sign_reward_list;
    }

    public SignInfo GetSignInfo()
    {
        return result.sign_info;
    }

    public int GetUserCoin()
    {
        return this.userCoin;
    }

    public void SetEnergeCount(int count)
    {
        this.energyCount = count;
    }

    public int GetEnergyCount()
    {
        return this.energyCount;
    }

    /// <summary>
    /// Fixed value, not read from the server response.
    /// </summary>
    public float GetChapterRedCoinMax()
    {
        return 200;
    }

    public int GetChapterRedCoinAmount() {
        return result.star_atlas_award;
    }

    public List<ChapterRedCoinItem> GetChapterRedCoinList() { 
        return result.star_atlas_done_list;
    }

    /// <summary>
    /// Chapters are keyed as universe * 1000 + chapter, the same encoding GetChapterRedCoinReward
    /// sends. For example, universe 2, chapter 15 gives grade 2015. The first matching item decides
    /// the result, and an unmatched grade counts as not done.
    /// </summary>
    public bool IsChapterRedCoinDone(int universe, int chapter) {
        int grade = universe * 1000 + chapter;
        foreach (ChapterRedCoinItem item in result.star_atlas_done_list) {
            if (item.grade == grade) {
                return item.is_done == 1;
            }
        }
        return false;
    }

    public List<RedpacketTask> GetRedpacketTasks() {
        return result.redpacket_task_list;
    }

    /// <summary>
    /// Derives the online red-packet stage from the task list order. The first task not done
    /// becomes the current stage, and the one before it the last received stage. For example, with
    /// four tasks where the first two are done, CurTimeStage is 2 and ReceivedTimeStage is 1. If
    /// the first task is not done, the received stage is -1.
    /// </summary>
    private void SyncRedpacketTask() {
        if (result.redpacket_task_list == null || result.redpacket_task_list.Count == 0) {
            return;
        }
        bool isAllDone = true;
        for (int i = 0; i < result.redpacket_task_list.Count; i++) {
            if (!result.redpacket_task_list[i].is_done) {
                OnlineRedPacketManager.Instance.CurTimeStage = i;
                OnlineRedPacketManager.Instance.ReceivedTimeStage = i - 1;
                isAllDone = false;
                break;
            }
        }
        // With every task done, both stages point at the last index; for four tasks that is 3.
        if (isAllDone) {
            OnlineRedPacketManager.Instance.CurTimeStage = result.redpacket_task_list.Count - 1;
            OnlineRedPacketManager.Instance.ReceivedTimeStage = result.redpacket_task_list.Count - 1;
        }

        // On a date change the manager's day start moves to the current local time and its elapsed
        // time resets to 0, whatever the stage result was.
        if (OnlineRedPacketManager.Instance.IsDateChange()) {
            OnlineRedPacketManager.TodayBeginLocalTime = TimeManager.Instance.GetCurLocalTimestamp();
            OnlineRedPacketManager.Instance.CurTime = 0;
        }
    }

    public int GetUserStageNum()
    {
        return stageNum;
    }

    public ClockInInfo GetClockInInfo() {
        return result.clock_in_info;
    }

    public List<NormalTask> GetNormalTasks() {
        return result.normal_task_list;
    }

    public long GetOpenTime() {
        return result.open_time;
    }

    public List<Goods> GetGoods()
    {
        return goodResult.goods;
    }

    public float GetShareNum()
    {
        return result.share_num;
    }

    public int GetStarNum()
    {
        return result.total_rat;
    }

    public float GetTodayShare()
    {
        return result.today_share;
    }

    public float GetTotalShare()
    {
        return result.total_share;
    }

    public float GetShareRate()
    {
        // The stored value is a percentage, so for example 15 becomes 0.15.
        return this.shareRate/100f;
    }

    /// <summary>
    /// Always returns the same five named entries in this fixed order, starting at 0. Counts from
    /// the cached rat_list are copied onto entries with matching names, and names outside the five
    /// are ignored. The returned objects are new, so editing them does not touch the cache.
    /// </summary>
    public List<Rat_list> GetWufuList() {
        List<Rat_list> wufus = new List<Rat_list>();
        wufus.Add(new Rat_list("qinfen", 0));
        wufus.Add(new Rat_list("qianli", 0));
        wufus.Add(new Rat_list("caihua", 0));
        wufus.Add(new Rat_list("zhihui", 0));
        wufus.Add(new Rat_list("caifu", 0));
        if (result.rat_list != null && result.rat_list.Count > 0) {
            foreach (Rat_list wufu in result.rat_list) {
                foreach (Rat_list oldwufu in wufus) {
                    if (oldwufu.name.Equals(wufu.name)) {
                        oldwufu.num = wufu.num;
                        break;
                    }
                }
            }
        }
        return wufus;
    }

    /// <summary>
    /// Replaces the cached list, which GetWufuList reads on its next call.
    /// </summary>
    public void UpdateWufuList(List<Rat_list> list)
    {
        result.rat_list = list;
    }

    public void GetBonusRank(onSuccess<List<Ranking_list>> onSuccess, onFail onFail)
    {
        // Called with a bare URL rather than a RequestHelper, so the retry settings used elsewhere
        // are not applied here. The ranking is passed on without being cached.
        RequestUtils.Get<BonusRankResult>("bonus_rank", WithDrawManager.Instance.apiUrl.GetBonusRankingUrl(), res =>
        {
            if (res.error_code == 0)
            {
                onSuccess(res.ranking_list);
            }
            else
            {
                onFail(res.error_code);
            }
        }, err =>
        {
            onFail(999);
        });
    }

    public List<Newgrade_task_list> GetNewgradeTasks() {
        return result.newgrade_task_list;
    }
    
    public void GetInviteInfo(Telnoza.Game.SDK.onSuccess<QueryInviteResult> onSuccess, onFail onFail)
    {
        RequestHelper req = new RequestHelper()
        {
            Uri = WithDrawManager.Instance.apiUrl.GetQueryInviteUrl(),
            Retries = 5,
            RetrySecondsDelay = 1f
        };
        RequestUtils.Get<QueryInviteResult>("invite_info", req, res =>
        {
            if (res.error_code == 0)
            {
                inviteResult = res;
                // The invite code is pushed to UserInfoManager as well as being kept in the cached
                // result.
                UserInfoManager.Instance.UserInviteCode = res.invite_code;
                onSuccess(res);
            }
            else
            {
                onFail(res.error_code);
            }
        }, err =>
        {
            onFail(999);
        });
    }
    
    public void QueryBlackList(Telnoza.Game.SDK.onSuccess<BlackListResult> onSuccess, onFail onFail)
    {
        Dictionary<string, object> b = new Dictionary<string, object>();
        b.Add("_nounce", WBodyBase.GetRandom());
        b.Add("_timestamp", WithdrawUtil.GetTimeStamp());
        string sign = CreateSignUtil.CreateSignV2(b);
        b.Add("_sign", sign);
        // The only request here with an explicit Timeout of 5, on top of the usual 5 retries. Its
        // result is handed to the caller and not cached.
        RequestHelper req = new RequestHelper()
        {
            Uri = WithDrawManager.Instance.apiUrl.GetBlackListUrl(),
            Body = new WithDrawRequestBodyV2(b),
            Timeout = 5,
            Retries = 5,
            RetrySecondsDelay = 1f
        };
        RequestUtils.Post<BlackListResult, BlackListResult>("risk", req, res =>
        {
            if (res.error_code == 0)
            {
                onSuccess(res);
            }
            else
            {
                onFail(res.error_code);
            }
        }, err =>
        {
            onFail(999);
        });
    }

    public void GetChapterRedCoinReward(int universe, int chapter, onSuccess<ChapterRedCoinResult> onSuccess, onFail onFail) {
        Dictionary<string, object> b = new Dictionary<string, object>();
        b.Add("_nounce", WBodyBase.GetRandom());
        b.Add("_timestamp", WithdrawUtil.GetTimeStamp());
        // Uses the same universe * 1000 + chapter key that IsChapterRedCoinDone looks up.
        b.Add("grade", universe * 1000 + chapter);
        b.Add("type", "draw");
        string sign = CreateSignUtil.CreateSignV2(b);
        b.Add("_sign", sign);
        RequestHelper req = new RequestHelper()
        {
            Uri = WithDrawManager.Instance.apiUrl.GetChapterRedCoinRewardUrl(),
            Body = new WithDrawRequestBodyV2(b),
            Retries = 5,
            RetrySecondsDelay = 1f
        };
        RequestUtils.Post<ChapterRedCoinResult, ChapterRedCoinResult>("draw", req, res => {
            if (res.error_code == 0) {
                //此处用于更新
                result.star_atlas_done_list = res.star_atlas_done_list;
                // The coin total from the server overwrites the stored value, so any local
                // estimate is replaced rather than added to.
                userCoin = res.user_coin;
                if (res.reward_num > 0) {
                    UserInfoManager.DropRedCoin(res.reward_num, true);
                }
                // The usage record is built after onSuccess. Its consume value is the one from the
                // last goods query, because this method does not change it.
                onSuccess(res);
                Dictionary<string, object> data1 = new Dictionary<string, object>();
                data1.Add("money", res.reward_num);
                data1.Add("way", "starmap");
                data1.Add("consume", GetRedCoinConsume());
                Torvator.UBase.Instance.Usage.Record("v_redEnvelopeCurrency", data1);
            } else {
                // Failure shows an error dialog before onFail, unlike the query methods, which
                // only call onFail.
                NetErrorUtils.ShowDialog(res.error_code, res.message);
                onFail(res.error_code);
            }
        }, err => {
            onFail(999);
        });
    }

    public List<State_list> GetBonusTaskList() {
        return result.state_list;
    }

    public List<NormalTask> GetUniverseTask() {
        return result.universe_task_list;
    }

    public List<NormalTask> GetOtherTask() {
        return result.other_task_list;
    }

    public List<NormalTask> GetCowBreakTask()
    {
        return result.cow_grade_task_list;
    }

    public List<NormalTask> GetTechUpgradeTask() {
        return result.tech_grade_task_list;
    }

    /// <summary>
    /// Subtracts the current frame's Time.deltaTime and clamps at 0. It therefore counts down
    /// correctly only if it is called once per frame. Once the value reaches 0 it stops changing
    /// until GetGoods refreshes it.
    /// </summary>
    public void UpdateWithDraw30LeftTime() {
        if (goodResult.remain_seconds > 0) {
            goodResult.remain_seconds = Mathf.Max(goodResult.remain_seconds - Time.deltaTime, 0);
        }
    }

    public int GetUserPGLevel()
    {
        return this.userPgGrade;
    }

    public int GetUserShipLevel()
    {
        return this.userShipLevel;
    }

    public void AddMergeRedCoin(int rewardNum, onSuccess<MergeRedCoinResult> onSuccess, onFail onFail) {
        Dictionary<string, object> b = new Dictionary<string, object>();
        b.Add("_nounce", WBodyBase.GetRandom());
        b.Add("_timestamp", WithdrawUtil.GetTimeStamp());
        b.Add("reward_num", rewardNum);
        string sign = CreateSignUtil.CreateSignV2(b);
        b.Add("_sign", sign);
        RequestHelper req = new RequestHelper()
        {
            Uri = WithDrawManager.Instance.apiUrl.GetMergeRedCoinUrl(),
            Body = new WithDrawRequestBodyV2(b),
            Retries = 5,
            RetrySecondsDelay = 1f
        };
        RequestUtils.Post<MergeRedCoinResult, MergeRedCoinResult>("merge_reward", req, res =>
        {
            // The only handler here that checks for a null response, and it reports that case as
            // 999 like a transport error.
            if (res != null && res.error_code == 0)
            {
                // Only merge_info and the coin total are patched. Other cached fields keep their
                // query_coin values.
                result.merge_info = res.merge_info;
                userCoin = res.user_coin;
                onSuccess(res);
            }
            else
            {
                onFail(res != null ? res.error_code : 999);
            }
        }, err =>
        {
            onFail(999);
        });
    }

    /// <summary>
    /// rewardNum defaults to 0 and is always sent and signed. The type string is also reused as the
    /// "way" in the usage record.
    /// </summary>
    public void AddCoin(string type, onSuccess<AddCoinResult> onSuccess, onFail onFail, int rewardNum = 0)
    {
        Dictionary<string, object> b = new Dictionary<string, object>();
        b.Add("_nounce", WBodyBase.GetRandom());
        b.Add("_timestamp", WithdrawUtil.GetTimeStamp());
        b.Add("type", type);
        b.Add("reward_num", rewardNum);
        string sign = CreateSignUtil.CreateSignV2(b);
        b.Add("_sign", sign);
        RequestHelper req = new RequestHelper()
        {
            Uri = WithDrawManager.Instance.apiUrl.GetAddCoinUrl(),
            Body = new WithDrawRequestBodyV2(b),
            Retries = 5,
            RetrySecondsDelay = 1f
        };
        RequestUtils.Post<AddCoinResult, AddCoinResult>("add_coin", req, res =>
        {
            if (res.error_code == 0)
            {
                // The refreshed limits feed HasDailyRedCoinReward, IsDailyRedCoinRewardAllDone and
                // IsSpinWheelRedCoinAllDone without another query.
                result.add_coin_limit = res.add_coin_limit;
                userCoin = res.user_coin;
                onSuccess(res);
                if (res.reward_num > 0) {
                    UserInfoManager.DropRedCoin(res.reward_num, true);
                }
                
                Dictionary<string, object> data1 = new Dictionary<string, object>();
                data1.Add("money", res.reward_num);
                data1.Add("way", type);
                data1.Add("consume", GetRedCoinConsume());
                Torvator.UBase.Instance.Usage.Record("v_redEnvelopeCurrency", data1);
            }
            else
            {
                NetErrorUtils.ShowDialog(res.error_code, res.message);
                onFail(res.error_code);
            }
        }, err =>
        {
            onFail(999);
        });
    }

    /// <summary>
    /// True only when a "freespin" entry has reached its total limit. With no limit data it returns
    /// false, the opposite of the default in IsDailyRedCoinRewardAllDone.
    /// </summary>
    public bool IsSpinWheelRedCoinAllDone() {
        if (result.add_coin_limit == null || result.add_coin_limit.Count <= 0) {
            return false;
        }
        foreach (AddCoinTask task in result.add_coin_limit) {
            if (task.type.Equals("freespin") && task.total_do_count >= task.total_limit_count) {
                return true;
            }
        }
        return false;
    }

    public int GetTodayHitColorEggCount() {
        return result.hit_color_egg_count;
    }

    public void HitColorEgg(onSuccess<HitColorEggResult> onSuccess, onFail onFail) {
        RequestHelper req = new RequestHelper()
        {
            Uri = WithDrawManager.Instance.apiUrl.GetHitColorEggUrl(),
            Retries = 5,
            RetrySecondsDelay = 1f
        };
        RequestUtils.Get<HitColorEggResult>("hit_color_egg", req, res => {
            if (res.error_code == 0) {
                // The coin total and hit count are updated for every reward type. The drop and
                // usage record happen only when reward_type is "coin".
                userCoin = res.user_coin;
                result.hit_color_egg_count = res.hit_color_egg_count;
                if (res.reward_type.Equals("coin")) {
                    if (res.reward_num > 0) {
                        UserInfoManager.DropRedCoin(res.reward_num, true);
                    }
                    Dictionary<string, object> data1 = new Dictionary<string, object>();
                    data1.Add("money", res.reward_num);
                    data1.Add("way", "coloreggs");
                    data1.Add("consume", GetRedCoinConsume());
                    Torvator.UBase.Instance.Usage.Record("v_redEnvelopeCurrency", data1);
                }
                onSuccess(res);
            } else {
                onFail(res.error_code);
            }
        }, err => {
            onFail(999);
        });
    }

    public long GetServerTime() {
        return result.server_time;
    }

    /// <summary>
    /// Lets other code move the cached server time forward. GetCurrentDay reads it through the
    /// manager's info object.
    /// </summary>
    public void UpdateServerTime(long time) {
        result.server_time = time;
    }

    /// <summary>
    /// Only add_energy_limit is copied, so the energy lookups below see new limits at once.
    /// </summary>
    public void UpdateDailyEnergy(AddEnergyResult res) {
        result.add_energy_limit = res.add_energy_limit;
    }

    /// <summary>
    /// The lookups on add_energy_limit and add_coin_limit below stop at the first entry whose type
    /// matches. A null type or an empty list returns the fallback shown on the early return.
    /// </summary>
    public int GetDailyEnergyReward(string type) {
        if (type == null || result.add_energy_limit == null || result.add_energy_limit.Count <= 0) {
            return 0;
        }
        foreach (AddCoinTask task in result.add_energy_limit) {
            if (task.type.Equals(type)) {
                return task.reward_num;
            }
        }
        return 0;
    }

    public int GetDailyEnergyCount(string type) {
        if (type == null || result.add_energy_limit == null || result.add_energy_limit.Count <= 0) {
            return 0;
        }
        foreach (AddCoinTask task in result.add_energy_limit) {
            if (task.type.Equals(type)) {
                return task.today_do_count;
            }
        }
        return 0;
    }

    /// <summary>
    /// True while today's count is under the daily limit for that type. For example, 3 done of a
    /// limit of 5 returns true, and 5 of 5 returns false.
    /// </summary>
    public bool HasDailyEnergyReward(string type) {
        if (type == null || result.add_energy_limit == null || result.add_energy_limit.Count <= 0) {
            return false;
        }
        foreach (AddCoinTask task in result.add_energy_limit) {
            if (task.type.Equals(type) && task.today_do_count < task.daily_limit_count) {
                return true;
            }
        }
        return false;
    }

    public AddCoinTask GetDailyEnegyTask(string type) {
        if (type == null || result.add_energy_limit == null || result.add_energy_limit.Count <= 0) {
            return null;
        }
        foreach (AddCoinTask task in result.add_energy_limit) {
            if (task.type.Equals(type)) {
                return task;
            }
        }
        return null;
    }

    /// <summary>
    /// Both limits must have room. For example, today 1 of 3 but total 10 of 10 returns false.
    /// </summary>
    public bool HasDailyRedCoinReward(string type) {
        if (type == null || result.add_coin_limit == null || result.add_coin_limit.Count <= 0) {
            return false;
        }
        foreach (AddCoinTask task in result.add_coin_limit) {
            if (task.type.Equals(type) && task.today_do_count < task.daily_limit_count && task.total_do_count < task.total_limit_count) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Defaults to true when there is no data or no entry for the type, so the reward is treated as
    /// finished rather than offered.
    /// </summary>
    public bool IsDailyRedCoinRewardAllDone(string type) {
        if (type == null || result.add_coin_limit == null || result.add_coin_limit.Count <= 0) {
            return true;
        }
        foreach (AddCoinTask task in result.add_coin_limit) {
            if (task.type.Equals(type)) {
                return task.total_do_count >= task.total_limit_count;
            }
        }
        return true;
    }

    public int GetDailyRedCoinRewardNum(string type) {
        if (type == null || result.add_coin_limit == null || result.add_coin_limit.Count <= 0) {
            return 0;
        }
        foreach (AddCoinTask task in result.add_coin_limit) {
            if (task.type.Equals(type)) {
                return task.reward_num;
            }
        }
        return 0;
    }

    public AddCoinTask GetAddCoinTask(string type) {
        if (type == null || result.add_coin_limit == null || result.add_coin_limit.Count <= 0) {
            return null;
        }
        foreach (AddCoinTask task in result.add_coin_limit) {
            if (task.type.Equals(type)) {
                return task;
            }
        }
        return null;
    }

    public int GetRedCoinConsume() {
        return redCoinConsume;
    }

    /// <summary>
    /// A null or empty list leaves the previous total in place. Otherwise the total restarts at 0
    /// and adds the premise coins of each done goods. For example, done goods needing 100 and 300
    /// coins give 400.
    /// </summary>
    private void UpdateRedCoinConsume(List<Goods> goods) {
        if (goods == null || goods.Count <= 0) {
            return;
        }
        redCoinConsume = 0;
        foreach (Goods good in goods) {
            if (good.is_done) {
                redCoinConsume += good.onePremise.coins;
            }
        }
    }

    /// <summary>
    /// Each list is replaced only when the new one is non-empty. A task result that omits a list,
    /// or sends it empty, keeps the cached version rather than clearing it.
    /// </summary>
    public void UpdateTaskListState(DoTaskResult doTaskResult) {
        if (doTaskResult.normal_task_list != null && doTaskResult.normal_task_list.Count > 0) {
            result.normal_task_list = doTaskResult.normal_task_list;
        }
        if (doTaskResult.other_task_list != null && doTaskResult.other_task_list.Count > 0) {
            result.other_task_list = doTaskResult.other_task_list;
        }
        if (doTaskResult.redpacket_task_list != null && doTaskResult.redpacket_task_list.Count > 0) {
            result.redpacket_task_list = doTaskResult.redpacket_task_list;
        }
        if (doTaskResult.newgrade_task_list != null && doTaskResult.newgrade_task_list.Count > 0) {
            result.newgrade_task_list = doTaskResult.newgrade_task_list;
        }
        if (doTaskResult.state_list != null && doTaskResult.state_list.Count > 0) {
            result.state_list = doTaskResult.state_list;
        }
        if (doTaskResult.cow_grade_task_list != null && doTaskResult.cow_grade_task_list.Count > 0) {
            result.cow_grade_task_list = doTaskResult.cow_grade_task_list;
        }
        if (doTaskResult.tech_grade_task_list != null && doTaskResult.tech_grade_task_list.Count > 0) {
            result.tech_grade_task_list = doTaskResult.tech_grade_task_list;
        }
    }

    public MergeInfo GetMergeInfo() {
        return result.merge_info;
    }

    /// <summary>
    /// Looks at the first goods with amount 500 that is marked hide, and returns true when that
    /// goods is not yet done. With no such goods it returns false.
    /// </summary>
    public bool CanWithDrawFiveYuan() {
        if (goodResult.goods == null || goodResult.goods.Count <= 0) {
            return false;
        }
        foreach (Goods good in goodResult.goods) {
            if (good.amount == 500 && good.hide) {
                return !good.is_done;
            }
        }
        return false;
    }

    public Goods GetFiveYuanGoods() {
        if (goodResult.goods == null || goodResult.goods.Count <= 0) {
            return null;
        }
        foreach (Goods good in goodResult.goods) {
            if (good.amount == 500 && good.hide) {
                return good;
            }
        }
        return null;
    }

    /// <summary>
    /// Only the first goods with amount 1000 is checked, whether hidden or not.
    /// </summary>
    public bool HasWithDrawTenYuan() {
        if (goodResult.goods == null || goodResult.goods.Count <= 0) {
            return false;
        }
        foreach (Goods good in goodResult.goods) {
            if (good.amount == 1000) {
                return good.is_done;
            }
        }
        return false;
    }

    public int GetBonusStarGrade() {
        return result.bonus_star_grade;
    }

    public List<FudaiTask> GetFudaiTasks() {
        return result.fudai_limit;
    }

    public List<BonusGradeReward> GetBonusGradeRewards() {
        return result.bonus_grade_reward;
    }

    public FudaiTask GetFudaiTask(string type) {
        if (type == null || result.fudai_limit == null || result.fudai_limit.Count <= 0) {
            return null;
        }
        foreach (FudaiTask task in result.fudai_limit) {
            if (task.type.Equals(type)) {
                return task;
            }
        }
        return null;
    }

    /// <summary>
    /// Like UpdateTaskListState, it ignores empty lists and a star grade of 0, so neither can clear
    /// the cache. bonus_award_status is the one field that is always overwritten.
    /// </summary>
    public void UpdateBonusData(RefineStarResult fudaiResult) {
        if (fudaiResult.rat_list != null && fudaiResult.rat_list.Count > 0) {
            result.rat_list = fudaiResult.rat_list;
        }
        if (fudaiResult.bonus_grade_reward != null && fudaiResult.bonus_grade_reward.Count > 0) {
            result.bonus_grade_reward = fudaiResult.bonus_grade_reward;
        }
        if (fudaiResult.bonus_star_grade != 0) {
            result.bonus_star_grade = fudaiResult.bonus_star_grade;
        }
        if (fudaiResult.fudai_limit != null && fudaiResult.fudai_limit.Count > 0) {
            result.fudai_limit = fudaiResult.fudai_limit; 
        }
        result.bonus_award_status = fudaiResult.bonus_award_status;
    }

    public int GetBonusAwardStatus() {
        return result.bonus_award_status;
    }

    /// <summary>
    /// Requires the activity flag and a current day no later than the total. For example, day 8 of
    /// a 7-day activity returns false.
    /// </summary>
    public bool IsInBonusAct() {
        return result.in_bonus_act && result.bonus_act_day <= result.bonus_total_day;
    }

    public int GetBonusActCurDay() {
        return result.bonus_act_day;
    }

    public int GetBonusActTotalDay() {
        return result.bonus_total_day;
    }

    public long GetBonusActBeginTime() {
        return result.act_begin_time;
    }

    /// <summary>
    /// Looks for the reward one grade above the current star grade. For example, at grade 3 it
    /// returns the entry with grade 4, or null if there is none.
    /// </summary>
    public BonusGradeReward GetNextBonusGradeReward() {
        if (result.bonus_grade_reward != null && result.bonus_grade_reward.Count > 0) {
            foreach (BonusGradeReward reward in result.bonus_grade_reward) {
                if (reward.grade == result.bonus_star_grade + 1) {
                    return reward;
                }
            }
        }
        return null;
    }

    public bool IsSpringRaceEnable()
    {
        return result.spring_cash_race_enable;
    }

    public QueryInviteResult GetInviteResult()
    {
        return inviteResult;
    }

    /// <summary>
    /// Chooses which goods to promote and tags it through its type field. The tag is written onto
    /// the cached object itself, so it persists in goodResult. The withdrawable goods with the
    /// lowest id wins, tagged "canWithDraw".
    /// </summary>
    public Goods GetNextGoods()
    {
        if (goodResult.goods == null || goodResult.goods.Count <= 0)
        {
            return null;
        }
        
        // min stays -1 until a candidate is found. Each later stage is reached only when no
        // earlier stage returned, so min is still -1 there.
        int min = -1;
        Goods minGoods = null;
        foreach (Goods goods in goodResult.goods)
        {
            if (goods.CanWithDraw())
            {
                if (min == -1)
                {
                    min = goods.id;
                    minGoods = goods;
                }
                else
                {
                    if (min != -1 && goods.id < min)
                    {
                        min = goods.id;
                        minGoods = goods;
                    }
                }
            }
        }
        if (min != -1 && minGoods != null)
        {
            minGoods.type = "canWithDraw";
            return minGoods;
        }

        // Only for the flagged group, and only once the countdown has reached 0, the first daily
        // goods that is unlocked gets priority over the other unlocked goods.
        if (isWithDraw30ExpGroup && GetWithDraw30LeftTime() <= 0)
        {
            foreach (Goods goods in goodResult.goods)
            {
                if (goods.IsDailyGood() && goods.IsUnlock())
                {
                    min = goods.id;
                    minGoods = goods;
                    break;
                }
            }
        }
        if (min != -1 && minGoods != null)
        {
            minGoods.type = "unlock";
            return minGoods;
        }
        
        // Because min is still -1 here, the loop breaks on the first unlocked goods in list order
        // rather than on the lowest id. The commonLock loop below does the same.
        foreach (Goods goods in goodResult.goods)
        {
            if (goods.IsUnlock())
            {
                if (min == -1)
                {
                    min = goods.id;
                    minGoods = goods;
                    break;
                }
                else
                {
                    if (min != -1 && goods.id < min)
                    {
                        min = goods.id;
                        minGoods = goods;
                        break;
                    }
                }
            }
        }
        if (min != -1 && minGoods != null)
        {
            minGoods.type = "unlock";
            return minGoods;
        }
        
        foreach (Goods goods in goodResult.goods)
        {
            if (goods.IsCommonLock())
            {
                if (min == -1)
                {
                    min = goods.id;
                    minGoods = goods;
                    break;
                }
                else
                {
                    if (min != -1 && goods.id < min)
                    {
                        min = goods.id;
                        minGoods = goods;
                        break;
                    }
                }
            }
        }
        if (min != -1 && minGoods != null)
        {
            minGoods.type = "commonLock";
            return minGoods;
        }
        return null;
    }

    /// <summary>
    /// Linear search by id. It returns the cached instance, so changes to it show up in later goods
    /// lookups.
    /// </summary>
    public Goods GetGoodsInfo(int goodsId)
    {
        if (goodResult.goods == null || goodResult.goods.Count <= 0)
        {
            return null;
        }

        foreach (Goods goods in goodResult.goods)
        {
            if (goods.id == goodsId)
            {
                return goods;
            }
        }

        return null;
    }

    public int GetWithDrawTimes() {
        return result.withdraw_count;
    }

    public int GetWithDrawTotalAmount()
    {
        return this.totalAmount;
    }

    /// <summary>
    /// Adds to the persisted total without checking the orders. UpdateTotalAmount later replaces
    /// the total with the sum from the order list.
    /// </summary>
    public void AddTotalAmount(int amount)
    {
        this.totalAmount = this.totalAmount + amount;
    }
    
    /// <summary>
    /// Sums the amount of every order whose status contains the fixed marker text and overwrites
    /// the stored total. For example, matching orders of 30 and 100 store 130. With no cached
    /// orders the stored total is left as it was.
    /// </summary>
    public void UpdateTotalAmount() {
        if(orderResult.orders == null || orderResult.orders.Count <= 0) {
            return;
        }
        int orderTotalAmount = 0;
        foreach (var order in orderResult.orders) {
            if (order.status.Contains("成功")) {
                orderTotalAmount = orderTotalAmount + order.amount;
            }
        }
        this.totalAmount = orderTotalAmount;
    }
    
    /// <summary>
    /// Keeps goods that are not hidden and not done. Daily goods are also dropped when the
    /// manager's info object reports the flagged group. Returns null, not an empty list, when no
    /// goods are cached.
    /// </summary>
    List<Goods> GetCommonGood() {
        if (goodResult.goods == null || goodResult.goods.Count <= 0)
        {
            return null;
        }
        List<Goods> goods = new List<Goods>();
        foreach (var g in goodResult.goods)
        {
            if (g.IsDailyGood() && WithDrawManager.Instance.info.IsWithDraw30ExpGroup())
            {
                continue;
            }
            if (g.hide)
            {
                continue;
            }
            if (g.is_done)
            {
                continue;
            }
            goods.Add(g);
        }
        return goods;
    }
    
    /// <summary>
    /// Checks whether any remaining common goods has a premise grade exactly one below the given
    /// stage. For example, stage 5 matches grade 4.
    /// </summary>
    public bool HasUnlockGoods(int stage)
    {
        List<Goods> commonGoods = GetCommonGood();
        if (commonGoods == null)
        {
            return false;
        }
        foreach (var goods in commonGoods)
        {
            if (stage - 1 == goods.onePremise.grade)
            {
                return true;
            }
        }
        return false;
    }

    public void GetInviteFriendInfo(Telnoza.Game.SDK.onSuccess<InviteListInfoResult> onSuccess, onFail onFail)
    {
        RequestHelper req = new RequestHelper()
        {
            Uri = WithDrawManager.Instance.apiUrl.GetInviteFriendInfoUrl(),
            Retries = 5,
            RetrySecondsDelay = 1f
        };
        RequestUtils.Get<InviteListInfoResult>("invite_friend_info", req, res =>
        {
            if (res.error_code == 0)
            {
                inviteListInfoResult = res;
                onSuccess(res);
            }
            else
            {
                onFail(res.error_code);
            }
        }, err =>
        {
            onFail(999);
        });
    }

    /// <summary>
    /// Compares today's invite withdraw count with its limit from the last GetInviteFriendInfo.
    /// Reaching the limit, for example 2 of 2, returns true.
    /// </summary>
    public bool IsInviteWithDrawLimit()
    {
        return inviteListInfoResult.rebate_withdraw_today_count >= inviteListInfoResult.rebate_withdraw_today_limit;
    }

    /// <summary>
    /// Generic goods query by type. The result goes only to the caller. QueryLimitCashGoods is the
    /// one wrapper shown that caches it.
    /// </summary>
    public void QueryGoodsByType(int type, Telnoza.Game.SDK.onSuccess<GoodsResult> onSuccess, onFail onFail)
    {
        Dictionary<string, object> b = new Dictionary<string, object>();
        b.Add("_nounce", WBodyBase.GetRandom());
        b.Add("_timestamp", WithdrawUtil.GetTimeStamp());
        b.Add("goods_type", type);
        string sign = CreateSignUtil.CreateSignV2(b);
        b.Add("_sign", sign);
        RequestHelper req = new RequestHelper()
        {
            Uri = WithDrawManager.Instance.apiUrl.GetGoodsByTypeUrl(),
            Body = new WithDrawRequestBodyV2(b),
            Retries = 5,
            RetrySecondsDelay = 1f
        };
        RequestUtils.Post<GoodsResult, GoodsResult>("goods_by_type", req, res =>
        {
            if (res.error_code == 0)
            {
                onSuccess(res);
            }
            else
            {
                onFail(res.error_code);
            }
        }, err =>
        {
            onFail(999);
        });
    }

    /// <summary>
    /// Reads inviteGoodsResult and returns the first goods with exactly the given amount, or null.
    /// </summary>
    public Goods GetInviteGoodsByAmount(int amount)
    {
        if (inviteGoodsResult.goods == null || inviteGoodsResult.goods.Count <= 0)
        {
            return null;
        }
        foreach (Goods goods in inviteGoodsResult.goods)
        {
            if (amount == goods.amount)
            {
                return goods;
            }
        }
        return null;
    }
    
    public InviteListInfoResult GetLocalInviteFriendInfo()
    {
        return inviteListInfoResult;
    }

    public void GetInviteFriendDetailInfo(long invitee_id, onSuccess<InviteDetailInfoResult> onSuccess, onFail onFail)
    {
        Dictionary<string, object> b = new Dictionary<string, object>();
        b.Add("_nounce", WBodyBase.GetRandom());
        b.Add("_timestamp", WithdrawUtil.GetTimeStamp());
        b.Add("invitee_id", invitee_id);
        string sign = CreateSignUtil.CreateSignV2(b);
        b.Add("_sign", sign);
        RequestHelper req = new RequestHelper()
        {
            Uri = WithDrawManager.Instance.apiUrl.GetInviteFriendDetailInfo(),
            Body = new WithDrawRequestBodyV2(b),
            Retries = 5,
            RetrySecondsDelay = 1f
        };
        RequestUtils.Post<InviteDetailInfoResult, InviteDetailInfoResult>("invite_friend_detail_info", req, res =>
        {
            if (res.error_code == 0)
            {
                onSuccess(res);
            }
            else
            {
                onFail(res.error_code);
            }
        }, err =>
        {
            onFail(999);
        });
    }

    /// <summary>
    /// Local-only increment. The next QueryCoinInfo replaces it with the server's count.
    /// </summary>
    public void LocalAddWithDrawCount() {
        result.withdraw_count = result.withdraw_count + 1;
    }

    /// <summary>
    /// Returns 1 before the first query has stored a server time. Otherwise it returns one more
    /// than the day interval from that first time to the cached server time.
    /// </summary>
    public int GetCurrentDay() {
        if (firstEnterAppTime == 0) {
            return 1;
        }
        return TimeUtils.GetDayInterval(firstEnterAppTime, WithDrawManager.Instance.info.GetServerTime()) + 1;
    }

    public void QueryLimitCashGoods(onSuccess<GoodsResult> onSuccess, onFail onFail) {
        // Type 5 is the goods type used for limit cash. The result is cached so the draw, reset
        // and done helpers can change its goods locally.
        QueryGoodsByType(5, res => {
            limitCashGoodsResult = res;
            onSuccess(res);
        }, err => {
            onFail(err);
        });
    }
    
    
    public void DrawLimitCash(int drawAmount, onSuccess<LimitCashDrawResult> onSuccess, onFail onFail) {
        Dictionary<string, object> b = new Dictionary<string, object>();
        b.Add("_nounce", WBodyBase.GetRandom());
        b.Add("_timestamp", WithdrawUtil.GetTimeStamp());
        b.Add("amount", drawAmount);
        string sign = CreateSignUtil.CreateSignV2(b);
        b.Add("_sign", sign);
        RequestHelper req = new RequestHelper()
        {
            Uri = WithDrawManager.Instance.apiUrl.GetLimitCashDraw(),
            Body = new WithDrawRequestBodyV2(b),
            Retries = 5,
            RetrySecondsDelay = 1f
        };
        RequestUtils.Post<LimitCashDrawResult, LimitCashDrawResult>("limit_cash_draw", req, res =>
        {
            if (res.error_code == 0)
            {
                // The drawn amount comes from the response rather than from drawAmount. Each
                // cached goods with that amount and stock left loses one unit, so remain_amount
                // never goes below 0 here.
                limitCashResult.limited_withdraw_amount = res.limited_withdraw_amount;
                if (limitCashGoodsResult != null && limitCashGoodsResult.goods != null) {
                    foreach (Goods good in limitCashGoodsResult.goods) {
                        if (good.remain_amount > 0) {
                            if (good.amount == res.limited_withdraw_amount) {
                                good.remain_amount = good.remain_amount - 1;
                            }
                        }
                    }
                }
                onSuccess(res);
            }
            else
            {
                onFail(res.error_code);
            }
        }, err =>
        {
            onFail(999);
        });
    }

    public LimitCashResult GetLimitCashResult() {
        return limitCashResult;
    }

    public List<Goods> GetLimitCashGoods() {
        return limitCashGoodsResult.goods;
    }

    /// <summary>
    /// Restores every cached limit-cash goods to its full total, clears done, and sets the drawn
    /// amount to 0. After this, SetLimitCashGoodDone has no effect until a new draw sets the
    /// amount.
    /// </summary>
    public void ResetLimitCashInfo() {
        limitCashResult.limited_withdraw_amount = 0;
        if (limitCashGoodsResult != null && limitCashGoodsResult.goods != null) {
            foreach (Goods good in limitCashGoodsResult.goods) {
                good.remain_amount = good.total_amount;
                good.is_done = false;
            }
        }
    }

    /// <summary>
    /// An amount of 0 means nothing has been drawn, so nothing is marked. Otherwise every cached
    /// goods with exactly that amount is marked done.
    /// </summary>
    public void SetLimitCashGoodDone() {
        if (limitCashResult.limited_withdraw_amount == 0) {
            return;
        }
        if (limitCashGoodsResult != null && limitCashGoodsResult.goods != null) {
            foreach (Goods good in limitCashGoodsResult.goods) {
                if (good.amount == limitCashResult.limited_withdraw_amount) {
                    good.is_done = true;
                }
            }
        }
    }

    /// <summary>
    /// True for every variant of this key except the "_0" one, including a missing or different
    /// value.
    /// </summary>
    public bool IsCashGameNewUserWelfareExp()
    {
        return result.exp_params.key_cash_new_user_welfare_171 != "key_cash_new_user_welfare_171_0";
    }

    /// <summary>
    /// Variants "_1" and "_3" count here. "_3" also counts in IsQmNewUserTicketGroup, so one user
    /// can be in both groups.
    /// </summary>
    public bool IsNewUserFirstGameRewardGroup()
    {
        return result.exp_params.key_cash_new_user_welfare_171 == "key_cash_new_user_welfare_171_1" ||
               result.exp_params.key_cash_new_user_welfare_171 == "key_cash_new_user_welfare_171_3";
    }
    
    public bool IsQmNewUserTicketGroup()
    {
        return result.exp_params.key_cash_new_user_welfare_171 == "key_cash_new_user_welfare_171_2" ||
               result.exp_params.key_cash_new_user_welfare_171 == "key_cash_new_user_welfare_171_3";
    }

    /// <summary>
    /// other_task_list is searched before normal_task_list, and the first task with that exact name
    /// wins. Returns null when neither list has it.
    /// </summary>
    public NormalTask GetTaskByName(string taskName) {
        if (result.other_task_list != null) {
            foreach (NormalTask t in result.other_task_list) {
                if (taskName.Equals(t.name)) {
                    return t;
                }
            }
        }
        if (result.normal_task_list != null) {
            foreach (NormalTask t in result.normal_task_list) {
                if (taskName.Equals(t.name)) {
                    return t;
                }
            }
        }
        return null;
    }
}
