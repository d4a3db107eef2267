/*
 * Invite details for one invitee: the award total and its limit, plus InviteGoods tasks, each with
 * a progress count against its limit and a claim status.
 */
using System;
using System.Collections.Generic;

namespace Telnoza.Game.SDK
{
    public class InviteDetailInfoResult : WResponseBase{
        public int award_num;
        public int limit_award_num;
        public long invitee_id;
        public List<InviteGoods> tasks;
    }

    [Serializable]
    public class InviteGoods{
        public int goods_id;
        public string name;
        public int amount;
        public int count;
        public int limit;
        /// 0表示去完成，1表示领取，2表示已领取，但视频未看
        public int status;
    }
}
