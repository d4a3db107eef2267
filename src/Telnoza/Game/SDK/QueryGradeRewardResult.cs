/*
 * Grade reward response: the stage grade reached and the reward type and amount.
 */
using System;

namespace Telnoza.Game.SDK
{
    [Serializable]
    public class QueryGradeRewardResult : WResponseBase
    {
        /// 阶段等级
        public int grade;
        /// 奖励额度
        public int reward_num;
        /// 奖励类型
        public string reward_type;
    }
}
