/*
 * Fluent settings object handed to Encourage.SetConfig. Each setter assigns one field and returns
 * the same instance, so calls chain in one expression. Fields not set stay 0, null or false; only
 * urlId, the ad ints and arrays, skipAd and the init listener are held.
 */
namespace Telnoza.Game.SDK
{
    [System.Serializable]
    public class EncourageConfig
    {
        public string urlId;
        public int installZgTu = 0;
        public int openZgTu = 0;
        public int[] rewardTu = null;
        public int[] nativeTu = null;
        public bool skipAd;
        public IEncourageListener encourageListener;

        /// <summary>
        /// 设置urlId
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public EncourageConfig SetUrlId(string id)
        {
            urlId = id;
            return this;
        }
        /// <summary>
        /// 设置安装类广告类型
        /// </summary>
        /// <param name="tu"></param>
        /// <returns></returns>
        public EncourageConfig SetZgInstallTu(int tu)
        {
            installZgTu = tu;
            return this;
        }
        /// <summary>
        /// 设置打开类广告类型
        /// </summary>
        /// <param name="tu"></param>
        /// <returns></returns>
        public EncourageConfig SetZgOpenTu(int tu)
        {
            openZgTu = tu;
            return this;
        }

        /// <summary>
        /// 设置激励视频广告拓展ID
        /// </summary>
        /// <param name="tu"></param>
        /// <returns></returns>
        public EncourageConfig SetRewardTu(int[] tu)
        {
            rewardTu = tu;
            return this;
        }
        /// <summary>
        /// 设置原生广告类型
        /// </summary>
        /// <param name="tu"></param>
        /// <returns></returns>
        public EncourageConfig SetNativeTu(int[] tu)
        {
            nativeTu = tu;
            return this;
        }

        /// <summary>
        /// 是否跳过广告
        /// </summary>
        /// <param name="skipAd"></param>
        /// <returns></returns>
        public EncourageConfig SetSkipAd(bool skipAd)
        {
            this.skipAd = skipAd;
            return this;
        }

        /// <summary>
        /// 设置初始化监听
        /// </summary>
        /// <param name="listener"></param>
        /// <returns></returns>
        public EncourageConfig SetInitListener(IEncourageListener listener)
        {
            encourageListener = listener;
            return this;
        }
    }
}
