using System.Collections.Generic;

using Telnoza.Game.SDK;

using Ads;

namespace Torvator
{
    /// <summary>
    /// 图标广告接口
    /// </summary>
    public class IconAd
    {

        static readonly Dictionary<int, Stack<CTIconAd>> IconAdCaches = new Dictionary<int, Stack<CTIconAd>> ();

        const int MAX_CACHE_SIZE = 5;
        /// <summary>
        /// 加载图标广告
        /// </summary>
        public static void loadIconAd (int adSlot, CTIconAdListener listener = null)
        {
            TorvaTor.Instance.Ads.destroyIconAd (adSlot);
            TorvaTor.Instance.Ads.fetchIconAdByNetNoImpression (adSlot, listener);

        }

        /// <summary>
        /// 获取一个图标广告
        /// </summary>
        public static CTIconAd fetchIconAd (int adSlot)
        {
            CTIconAd ad = new CTIconAd ();
            ad.adSlot = adSlot;
            ad.title = TorvaTor.Instance.Ads.getIconAdTitle (adSlot);
            ad.gifUrl = TorvaTor.Instance.Ads.getIconAdGifUrl (adSlot);
            ad.iconUrl = TorvaTor.Instance.Ads.getIconAdIconUrl (adSlot);
            ad.mediaTye = TorvaTor.Instance.Ads.getIconAdMediaType (adSlot);
            ad.pkgName = TorvaTor.Instance.Ads.getIconAdPackageName (adSlot);

            return ad;
        }

        public static void DestroyIconAd (int adSlot)
        {
            TorvaTor.Instance.Ads.destroyIconAd (adSlot);
        }

        #region 缓存管理

        static Stack<CTIconAd> getCacheStack (int adSlot)
        {
            if (!IconAdCaches.ContainsKey (adSlot))
            {
                IconAdCaches.Add (adSlot, new Stack<CTIconAd> ());
            }
            return IconAdCaches[adSlot];
        }

        public static void addIconCache (int adSlot, CTIconAd ad)
        {
            var stack = getCacheStack (adSlot);
            if (stack == null) return;
            if (stack.Count >= MAX_CACHE_SIZE)
            {
                stack.Clear ();
            }
            stack.Push (ad);
        }

        public static CTIconAd getIconCache (int adSlot)
        {
            var stack = getCacheStack (adSlot);
            if (stack != null && stack.Count > 0)
            {
                return stack.Peek ();
            }
            else
            {
                return null;
            }
        }

        public static void removeIconCache (int adSlot)
        {
            var stack = getCacheStack (adSlot);
            if (stack != null && stack.Count > 0)
            {
                stack.Pop ();
            }
        }
        #endregion
    }

}
