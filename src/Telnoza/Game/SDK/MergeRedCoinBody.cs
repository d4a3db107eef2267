/*
 * Request body reporting the reward amount of a merge red-coin action.
 */
using System;

namespace Telnoza.Game.SDK
{
    [Serializable]
    public class MergeRedCoinBody : WBodyBase
    {
        public int reward_num;
    }
}
