namespace Torvator
{
    /// <summary>
    /// 图标广告
    /// </summary>
    public class CTIconAd
    {
        /// <summary>
        /// 广告位Id
        /// </summary>
        public int adSlot;
        /// <summary>
        /// 包名
        /// </summary>
        public string pkgName;
        /// <summary>
        /// 广告标题
        /// </summary>
        public string title;
        /// <summary>
        /// 素材类型
        /// </summary>
        public int mediaTye;
        /// <summary>
        /// 图标Url
        /// </summary>
        public string iconUrl;
        /// <summary>
        /// gif素材Url
        /// </summary>
        public string gifUrl;

        /// <summary>
        /// 点击广告
        /// </summary>
        public void Click ()
        {
            UBase.Instance.Ads.clickIconAd (adSlot);
        }

        /// <summary>
        /// 上报广告展示
        /// </summary>
        public void RecordShow ()
        {
            UBase.Instance.Ads.recordIconAdImpression (adSlot);
        }
    }

}
