/*
 * Default shown callback for ads; it logs the concrete subclass name with onShown.
 */
using Telnoza.Game.SDK;

namespace Torvator
{
    // 广告展示回调基类
    public class CTAdCallBack : Ads.IOnShownCallback
    {
        public virtual void onShown ()
        {
            Log.LogNormal (GetType ().Name + " onShown");
        }
    }

}
