/*
 * Refine-star upgrade response: the play count, Rat_list table, and reward name, type and amount.
 * It also holds the user's coin total and grades, plus the bonus star grade, bag conditions,
 * decoration rewards and award status that QueryCoinResult also carries.
 */
using System;
using System.Collections.Generic;

namespace Telnoza.Game.SDK
{
    [Serializable]
    public class RefineStarResult : WResponseBase
    {
        /// 升级次数
        public int play_cnt;
        /// 改造表
        public List<Rat_list> rat_list;
        /// 奖励名字
        public string reward_name;
        /// 奖励发放数目
        public int reward_num;
        /// 奖励类目
        public string reward_type;
        /// 现有总空闲星币值
        public int user_coin;
        /// 当前等级
        public int user_grade;
        public int user_pg_grade;
        public int bonus_star_grade;
        //获取福袋条件列表,仅bonus_award_status0, 1返回有效值, 2时该字段为null
        public List<FudaiTask> fudai_limit;
        //装修奖励列表
        public List<BonusGradeReward> bonus_grade_reward;
        //0表示用户还没做到最高级，1表示用户已达到最高级，但没有领取最终的福袋，2表示用户已领取福袋
        public int bonus_award_status;
    }
}
