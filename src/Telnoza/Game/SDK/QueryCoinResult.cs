/*
 * Data shapes for the main coin query response. QueryCoinResult carries balances, levels, task
 * lists, sign-in and clock-in state, server time and activity fields. The smaller serializable
 * classes describe its nested entries. NormalTask, OnlineTask and RedpacketTask share the same
 * server task fields; NormalTask adds local progress fields and RedpacketTask adds exp_time.
 */
using System;
using System.Collections.Generic;

namespace Telnoza.Game.SDK
{
    [Serializable]
    public class QueryCoinResult : WResponseBase
    {
        public int user_energy;
        public int user_grade;
        public int user_pg_grade;
        public int user_ship_level;
        /// <summary>
        /// Coin and energy limits reuse the same AddCoinTask entry shape.
        /// </summary>
        public List<AddCoinTask> add_coin_limit;
        public List<AddCoinTask> add_energy_limit;
        public List<NormalTask> normal_task_list;
        public List<RedpacketTask> redpacket_task_list;
        public SignInfo sign_info;
        public List<SignReward> sign_reward_list;
        public List<NormalTask> other_task_list;
        public int user_coin;
        public ClockInInfo clock_in_info;
        /// <summary>
        /// Int64 here, while server_time and act_begin_time use long, the same 64-bit type.
        /// </summary>
        public Int64 open_time;
        public float share_num;
        public bool today_energy_limit;
        //加速功能需求字段
        public int total_rat;
        public float today_share;
        public float total_share;
        public float share_rate;
        public List<Rat_list> rat_list;
        public List<Newgrade_task_list> newgrade_task_list;
        public List<State_list> state_list;
        public List<NormalTask> universe_task_list;
        public Api_version_info exp_params;
        public int hit_color_egg_count;
        public long server_time;
        public bool enable_invite;
        public bool is_forbidden_ip;
        public string create_version;
        /// <summary>
        /// Same MergeInfo shape that MergeRedCoinResult returns after a merge.
        /// </summary>
        public MergeInfo merge_info;
        /// 星球据点页奖励已完成列表
        public List<ChapterRedCoinItem> star_atlas_done_list;
        /// 星球据点奖励值
        public int star_atlas_award;
        /// 星球据点当前处于哪一级
        public int bonus_star_grade;
        /// 0表示用户还没做到最高级，1表示用户已达到最高级，但没有领取最终的福袋，2表示用户已领取福袋
        public int bonus_award_status;
        //获取福袋条件列表,仅bonus_award_status0, 1返回有效值, 2时该字段为null
        public List<FudaiTask> fudai_limit;
        //装修奖励列表
        public List<BonusGradeReward> bonus_grade_reward;
        //装修进行到的天数
        public int bonus_act_day;
        //装修总天数（是个定值）
        public int bonus_total_day;
        //是否在装修狂欢活动中（是的话装修等级才显示）
        public bool in_bonus_act;
        /// 活动开始时间
        public long act_begin_time;
        //现金赛是否开启中
        public bool spring_cash_race_enable;
        //现金赛开始时间
        public long spring_cash_race_start_at;
        //现金赛结束时间
        public long spring_cash_race_end_at;
        //用户的昵称
        public string user_name;
        // 养猪任务列表
        public List<NormalTask> cow_grade_task_list;
        // 改装任务列表
        public List<NormalTask> tech_grade_task_list;
        // 星币最高可提现金额
        public int withdraw_count;
        // 邀新可提现金额
        public int rebate_withdraw_count;
        // 是否还有剩余的身份证过人脸使用额度
        public int id_card_count;
        //限时提现价值（冻结时间过后这个会清除）
        public int limited_withdraw_amount;
        //限时提现开始时间（在前30秒会置灰按钮，
        public int begin_draw_time;
        //冷却倒计时剩余时间，单位毫秒
        public int ad_cold_time;
    }

    [Serializable]
    public class SignInfo
    {
        public int max_sign_days;
        public int sign_days;
        public bool today_sign;
        public int ad_coin;
        public int limit_sign_days;
    }

    [Serializable]
    public class SignReward
    {
        public int coin;
        public int day;
    }

    [Serializable]
    public class NormalTask
    {
        /// 完成任务次数
        public int do_cnt;
        /// 任务描述
        public string intro;
        /// 是否完成
        public bool is_done;
        /// 限制次数
        public int limit;
        /// 任务名
        public string name;
        /// 奖励额度
        public int reward_num;
        /// 奖励类目
        public string reward_type;
        /// 是否显示
        public bool show;
        /// 任务类型
        public string type;

        /// <summary>
        /// Client-side progress kept next to the server fields of the same task.
        /// </summary>
        public bool is_done_local;//任务是否完成（本地）
        public int cur_num_local;//任务当前进度
        public int total_num_local;//任务总共需要做的数量

    }

    [Serializable]
    public class OnlineTask
    {
        /// 完成任务次数
        public int do_cnt;
        /// 任务描述
        public string intro;
        /// 是否完成
        public bool is_done;
        /// 限制次数
        public int limit;
        /// 任务名
        public string name;
        /// 奖励额度
        public int reward_num;
        /// 奖励类目
        public string reward_type;
        /// 是否显示
        public bool show;
        /// 任务类型
        public string type;
    }

    [Serializable]
    public class RedpacketTask
    {
        /// 完成任务次数
        public int do_cnt;
        /// 任务描述
        public string intro;
        /// 是否完成
        public bool is_done;
        /// 限制次数
        public int limit;
        /// 任务名
        public string name;
        /// 奖励额度
        public int reward_num;
        /// 奖励类目
        public string reward_type;
        /// 是否显示
        public bool show;
        /// 任务类型
        public string type;
        /// 服务器时间，该字段不走json解析
        public int exp_time;
    }

    [Serializable]
    public class ClockInInfo
    {
        /// 签到任务已经打了几天的钱
        public int clock_in_days;
        /// 是否已签到
        public bool today_clock_in;
    }

    [Serializable]
    public class Rat_list
    {
        public string name;
        public int num;

        /// <summary>
        /// Sets both fields for entries built in code rather than parsed from JSON.
        /// </summary>
        public Rat_list(string name, int num)
        {
            this.name = name;
            this.num = num;
        }
    }

    [Serializable]
    public class Newgrade_task_list
    {
        public int do_cnt;
        public string intro;
        public bool is_done;
        public int limit;
        public string name;
        public int reward_num;
        public string reward_type;
        public List<string> share_rate;
        public bool show;
        public string type;
        public int exp_time;
    }

    [Serializable]
    public class State_list
    {
        public int state;
        public string task_kind;
    }
    
    [Serializable]
    public class Api_version_info : WResponseBase
    {
        public string key_cash_new_user_welfare_171;
        public string cash_exp;
    }
}
