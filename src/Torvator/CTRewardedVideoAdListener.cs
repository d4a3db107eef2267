using UnityEngine;

using Telnoza.Game.SDK;

using static Torvator.Ads;

namespace Torvator
{
    /// <summary>
    /// 激励视频广告回调
    /// </summary>
    public class CTRewardedVideoAdListener : CTAdCallBack, IOnRewardCallback, IOnClickCallback, IOnCloseCallback
    {
        /// <summary>
        /// 广告位Id
        /// </summary>
        public int adSlot;
        /// <summary>
        /// onShowFailed 广告播放错误回调
        /// </summary>
        /// <param name="error">错误详细信息</param>
        public virtual void onShowFailed (CTAdError error)
        {
            Log.LogNormal (this.adSlot + " onShowFailed" + error);
        }

        /// <summary>
        /// onReward 奖励回调
        /// </summary>
        /// <param name="v1">获得奖励金额</param>
        /// <param name="v2">广告ID</param>
        public virtual void onReward (float v1, string v2)
        {
            Log.LogNormal (this.adSlot + " onRewarded: " + v1 + ", " + v2);
        }

        /// <summary>
        /// onClick 点击回调
        /// </summary>
        public virtual void onClick ()
        {
            Log.LogNormal (this.adSlot + " onAdsClick");
        }

        /// <summary>
        /// onClose 关闭回调
        /// </summary>
        public virtual void onClose ()
        {
            Log.LogNormal (this.adSlot + " onAdsClose");
        }
    }

}
