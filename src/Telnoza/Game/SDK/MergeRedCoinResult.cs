/*
 * Merge red-coin response: the reward granted, the new coin total and MergeInfo with the merged
 * reward total and its limit.
 */
using System;

namespace Telnoza.Game.SDK
{
    [Serializable]
    public class MergeRedCoinResult : WResponseBase
    {
        public MergeInfo merge_info;
        public int reward_num;
        public int user_coin;
    }

    [Serializable]
    public class MergeInfo
    {
        public int merge_total_reward;
        public int merge_limit_reward;
    }
}
