/*
 * Plain serializable data classes for reward and withdraw messages: per-task counters, a coin
 * request body, and result types built on WResponseBase. They hold fields only and have no logic,
 * so their only rules are the types and defaults shown.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Proyecto26;
using UnityEngine;
using UnityEngine.Networking;
using Random = System.Random;

namespace Telnoza.Game.SDK
{
    #region Model

    /// <summary>
    /// Counters for one reward type, as they appear in the add_coin_limit and add_energy_limit
    /// lists.
    /// </summary>
    [Serializable]
    public class AddCoinTask
    {
        public int today_do_count;
        public int daily_limit_count;
        public int daily_limit_num;
        public int total_do_count;
        public int total_limit_count;
        public int reward_num;
        public int user_coin;
        public string type;
        public bool is_done;
    }
    /// <summary>
    /// Request to add coins. type names the task and reward_num gives the amount.
    /// </summary>
    [Serializable]
    public class AddCoinBody : WBodyBase
    {
        public string type;
        public int reward_num;
    }
    [Serializable]
    public class AddCoinResult : WResponseBase
    {
        public List<AddCoinTask> add_coin_limit;
        public int reward_num;
        public int user_coin;
    }
        
    /// <summary>
    /// Carries its task list under add_energy_limit, not add_coin_limit.
    /// </summary>
    [Serializable]
    public class AddEnergyResult : WResponseBase
    {
        public int user_energy;
        public int value;
        public bool today_energy_limit;
        public List<AddCoinTask> add_energy_limit;
    }

    [Serializable]
    public class BlackListResult : WResponseBase
    {
        public bool risk;
    }

    [Serializable]
    public class BonusGradeReward
    {
        public int grade;
        public int num;
        public bool is_done;
        public int upgrade_group;
        public int get_reward_time;
    }

    /// <summary>
    /// Shaped like AddCoinTask, but it adds limit_days and drops the reward and total-limit fields.
    /// </summary>
    [Serializable]
    public class FudaiTask
    {
        public int daily_limit_count;
        public int today_do_count;
        public int total_do_count;
        public string type;
        public int limit_days;
    }
    [Serializable]
    public class BonusRankResult : WResponseBase
    {
        public List<Ranking_list> ranking_list;
    }
    [Serializable]
    public class Ranking_list
    {
        public string account_name;
        public int total_rat;
        public double today_share;
    }

    [Serializable]
    public class ChapterRedCoinItem
    {
        public int grade;
        /// <summary>
        /// is_done is an int here, not a bool as it is in BonusGradeReward.
        /// </summary>
        public int is_done;
    }
    [Serializable]
    public class ChapterRedCoinResult : WResponseBase
    {
        public int grade;
        public int reward_num;
        public List<ChapterRedCoinItem> star_200_done_list;
        public List<ChapterRedCoinItem> star_atlas_done_list;
        /// <summary>
        /// star_200_red_num is a float, while the other amounts are ints.
        /// </summary>
        public float star_200_red_num;
        public int user_coin;
    }

    [Serializable]
    public class ClockInResult : WResponseBase
    {
        public ClockInInfo clock_in_info;
    }

    [Serializable]
    public class GoodsResult : WResponseBase
    {
        public string message;
        public List<Goods> goods;
        /// <summary>
        /// Starts at -1, so a reply that does not fill this field leaves -1 rather than 0.
        /// </summary>
        public float remain_seconds = -1;
        public bool daily_cash_total_finish;
        public bool is_dynamic;
        public int dynamic_initial_count;
        public int dynamic_max_show_count;
        public int current_dynamic_count;
    }

    [Serializable]
    public class Premise
    {
        public int grade;
        public int coins;
        public int guazi;
        public int sign;
        public int activate;
    }

    #endregion
}
