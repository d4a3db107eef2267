using UnityEngine;

using Telnoza.Game.SDK;

using static Torvator.Ads;

namespace Torvator
{
    /// <summary>
    /// 插屏广告事件监听
    /// </summary>
    public class CTInterstitialAdListener : CTAdCallBack, IOnClickCallback, IOnCloseCallback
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
