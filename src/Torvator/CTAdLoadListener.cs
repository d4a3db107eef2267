/*
 * Base load callback whose results only log the slot; subclasses override them to act, as the
 * banner loader does.
 */
using Telnoza.Game.SDK;

namespace Torvator
{
    // 广告加载监听: 传给 Ads 的加载接口, 加载结果回调到这里
    public class CTAdLoadListener : Ads.IOnFetchCallback
    {
        public int adSlot;

        public virtual void onSuccess ()
        {
            Log.LogNormal (this.adSlot + " onLoadSuccess");
        }

        public virtual void onFailed ()
        {
            Log.LogNormal (this.adSlot + " onLoadFailed");
        }
    }

}
