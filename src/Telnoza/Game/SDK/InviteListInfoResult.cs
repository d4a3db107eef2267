/*
 * Invite list response: today's and total invite-rebate withdrawal counts with their limits. It
 * also holds one InviteesAward per invitee, with their current award, cap, claim status, name and
 * image URL.
 */
using System;
using System.Collections.Generic;

namespace Telnoza.Game.SDK
{
    public class InviteListInfoResult : WResponseBase{
        public int rebate_withdraw_today_count;
        public int rebate_withdraw_today_limit;
        public int rebate_withdraw_total_count;
        public int rebate_withdraw_total_limit;
        public int limit_award_num;
        public List<InviteesAward> invitees_award;
    }

    [Serializable]
    public class InviteesAward
    {
        public long invitee_id;
        public int cur_award_num;
        public int limit_award_num;
        /// 0表示去查看，1表示领取，2表示已领取，但视频未看
        public int status;
        public string user_name;
        public string user_img_url;
    }
}
