namespace Telnoza.Game.SDK.Const
{
    public class AdName
    {
        /// <summary>
        /// 着陆挽留红包
        /// </summary>
        public const string AdLandingRedPacket = "AdLandingRedPacket";

        /// <summary>
        /// 提现成功挽留
        /// </summary>
        public const string AdWithDrawSuccuss = "AdWithDrawSuccuss";

        /// <summary>
        /// 提现推荐红包
        /// </summary>
        public const string AdWithDrawRecommend = "AdWithDrawRecommend";

        /// <summary>
        /// 着陆红包续领
        /// </summary>
        public const string AdContinueLandingRed = "AdContinueLandingRed";
        
        /// <summary>
        /// 限制红包
        /// </summary>
        public const string AdLimitRed = "AdLimitRed";

        /// <summary>
        /// 优惠券弹窗
        /// </summary>
        public const string AdCouponCenter = "AdCouponCenter";
    }
}
