/*
 * Invite status response: the invite code and reward, today's, total and valid invite counts,
 * remaining allowances, and whether the user receives the reward in the A/B flow.
 */
using System;

namespace Telnoza.Game.SDK
{
    [Serializable]
    public class QueryInviteResult : WResponseBase
    {
        /// 邀请码
        public string invite_code;
        /// 邀请任务的奖励
        public int invite_reward;
        /// 今日邀请的人数
        public int invite_today;
        /// 总共邀请的人数
        public int invite_total;
        /// 有效的邀请数
        public int valid_invite_num;
        /// AB流程中是否是需要发奖的人
        public bool is_new_user;
        /// 今日剩余邀请人数
        public int today_last;
        /// 总共剩余邀请人数
        public int total_last;
    }
}
