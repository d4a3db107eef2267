/*
 * Limited-time cash withdrawal state. LimitedCashItemInfo describes one offer with its discount
 * and stock. LimitCashResult holds the response's start time and amount. withdraw_good looks that
 * amount up in the goods list from WithDrawManager.Instance.info. The time checks turn the server
 * time into seconds of the day and compare them with begin_draw_time.
 */
using System;

namespace Telnoza.Game.SDK
{
    [Serializable]
    public class LimitedCashItemInfo
    {
        public int id;
        public int money;
        public float discount;
        public int ore_before_discount;
        public int ore_after_discount;
        public int remain_amount;
        public int total_amount;
    }
    
    [Serializable]
    public class LimitCashResult : WResponseBase
    {
        /// 限时提现开始提示时间（在前30秒会置灰按钮）
        public int begin_draw_time;
        /// 限时提现标志（0表示无限时提现，大于0的话需要显示按钮或置灰的按钮）
        public int limited_withdraw_amount;

        /// <summary>
        /// Returns the first goods whose amount equals limited_withdraw_amount; a null or empty
        /// list or a zero amount gives null, e.g. amount 5 matches the first goods priced 5.
        /// </summary>
        public Goods withdraw_good
        {
            get
            {
                var goodsInfo = WithDrawManager.Instance.info.GetLimitCashGoods();
                if (goodsInfo == null || goodsInfo.Count == 0 || limited_withdraw_amount == 0) return null;
                for (int i = 0; i < goodsInfo.Count; i++)
                {
                    var goods = goodsInfo[i];
                    if (goods.amount == limited_withdraw_amount)
                    {
                        return goods;
                    }

                }

                return null;
            }
        }

        public bool HasWithDrawGood()
        {
            return withdraw_good != null;
        }

        
        public bool IsInDrawTime()
        {
            // The server time is multiplied by 1000 before conversion, and the whole seconds
            // elapsed in that day are compared with begin_draw_time.
            return (int) TimeUtils.GetDateTimeWithTS(WithDrawManager.Instance.info.GetServerTime() * 1000).TimeOfDay.TotalSeconds >= begin_draw_time;
        }

        public bool IsBeforeDrawTime(int offSecond)
        {
            var time = TimeUtils.GetDateTimeWithTS(WithDrawManager.Instance.info.GetServerTime() * 1000);
            int second = (int) time.TimeOfDay.TotalSeconds;
            // Inclusive window ending at the start time; with begin_draw_time 36000 and offSecond
            // 30 it is true from second 35970 through 36000.
            return second >= (begin_draw_time - offSecond) && second <= begin_draw_time ;
        }

        public bool CanDraw()
        {
            // A matching pending withdraw good blocks a new draw; otherwise the draw time must be
            // reached and at least one goods must still have stock left.
            if (withdraw_good != null) return false;
            if (!IsInDrawTime()) return false;
            var goodsInfo = WithDrawManager.Instance.info.GetLimitCashGoods();
            if (goodsInfo != null)
            {
                for (int i = 0; i < goodsInfo.Count; i++)
                {
                    if (goodsInfo[i].remain_amount > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
