using static Torvator.Ads;

namespace Torvator
{
    /// <summary>
    /// 图标广告事件监听
    /// </summary>
    public class CTIconAdListener : IOnFetchCallback
    {
        /// <summary>
        /// 成功回调
        /// </summary>
        public virtual void onSuccess ()
        {
        }

        /// <summary>
        /// 失败回调
        /// </summary>
        public virtual void onFailed ()
        {
        }
    }

}
