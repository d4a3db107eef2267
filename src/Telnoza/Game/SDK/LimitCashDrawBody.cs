/*
 * Request body carrying the limited-time withdrawal amount to draw.
 */
namespace Telnoza.Game.SDK
{
    public class LimitCashDrawBody : WBodyBase
    {
        /// 限时提现价值（冻结时间过后这个会清除）
        public int amount;
    }
}
