/*
 * Manages icon ads by slot: loading discards the slot's current ad before a new request, and
 * fetching copies the native fields into a fresh CTIconAd. A separate stack cache for each slot
 * holds at most five entries; getIconCache reads the newest without removing it, and
 * removeIconCache drops it.
 */
using System.Collections.Generic;

using Telnoza.Game.SDK;

using static Torvator.Ads;

namespace Torvator
{
    /// <summary>
    /// 图标广告接口
    /// </summary>
    public class IconAd
    {

        /// <summary>
        /// Slot stacks are created lazily by getCacheStack and never removed, so every slot ever
        /// queried, even only by getIconCache, keeps an entry.
        /// </summary>
        static readonly Dictionary<int, Stack<CTIconAd>> IconAdCaches = new Dictionary<int, Stack<CTIconAd>> ();

        const int MAX_CACHE_SIZE = 5;
        /// <summary>
        /// 加载图标广告
        /// </summary>
        public static void loadIconAd (int adSlot, CTIconAdListener listener = null)
        {
            UBase.Instance.Ads.destroyIconAd (adSlot);
            UBase.Instance.Ads.fetchIconAdByNetNoImpression (adSlot, listener);

        }

        /// <summary>
        /// 获取一个图标广告
        /// </summary>
        public static CTIconAd fetchIconAd (int adSlot)
        {
            CTIconAd ad = new CTIconAd ();
            ad.adSlot = adSlot;
            ad.title = UBase.Instance.Ads.getIconAdTitle (adSlot);
            ad.gifUrl = UBase.Instance.Ads.getIconAdGifUrl (adSlot);
            ad.iconUrl = UBase.Instance.Ads.getIconAdIconUrl (adSlot);
            ad.mediaTye = UBase.Instance.Ads.getIconAdMediaType (adSlot);
            ad.pkgName = UBase.Instance.Ads.getIconAdPackageName (adSlot);

            return ad;
        }

        public static void DestroyIconAd (int adSlot)
        {
            UBase.Instance.Ads.destroyIconAd (adSlot);
        }

        #region 缓存管理

        static Stack<CTIconAd> getCacheStack (int adSlot)
        {
            if (!IconAdCaches.ContainsKey (adSlot))
            {
                IconAdCaches.Add (adSlot, new Stack<CTIconAd> ());
            }
            // Returns the stored stack itself, so pushes and pops on it change the cache.
            return IconAdCaches[adSlot];
        }

        public static void addIconCache (int adSlot, CTIconAd ad)
        {
            var stack = getCacheStack (adSlot);
            if (stack == null) return;
            // A full stack is emptied rather than trimmed: with five entries already present, the
            // sixth add leaves only that one.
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
                // Peek leaves the entry in place; removeIconCache consumes it.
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
