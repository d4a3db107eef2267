/*
 * Colour-egg hit response: the reward type and amount, the user's coin total and hit count.
 */
using System;

namespace Telnoza.Game.SDK
{
    [Serializable]
    public class HitColorEggResult : WResponseBase
    {
        /// 奖励类型 余额，优惠券，积分
        public string reward_type;
        /// 奖励数量
        public int reward_num;
        public int user_coin;
        public int hit_color_egg_count;
    }
}
