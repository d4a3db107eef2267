/*
 * Shows an icon ad inside a Button and animates its GIF frames. Init stores the slot, hides the
 * button, asks the IconAd SDK to load, and starts a 60-second refresh loop that runs only when
 * autoRefresh is true. The SDK answers through FetchListener, which queues ShowAdIcon on the main
 * thread after both success and failure. ShowAdIcon falls back to the slot's cache, records a show
 * and downloads the image. The download either stores a frame list for Update to cycle or shows
 * one still texture. A click records it, clears the slot's cache and ad, hides the button and
 * reloads at once, bypassing the 30-second throttle.
 */
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Torvator;

namespace Telnoza.Game.SDK
{
    /// <summary>
    /// Icon广告
    /// </summary>
    public class IconAdHelper : MonoBehaviour
    {

        /// <summary>
        /// Must be assigned in the Inspector and carry an Image, since Awake reads both.
        /// </summary>
        [Header("Icon广告展示容器（Button）")]
        [SerializeField] Button iconAdContainer;

        /// <summary>
        /// Update increments this before drawing, and a new GIF does not reset it; if it is past
        /// the new list's end, it wraps to 0.
        /// </summary>
        int mGifTextureIndex;                       // GIF贴图数组当前展示索引
        /// <summary>
        /// An absolute Time.time deadline for the next frame switch, not a duration.
        /// </summary>
        float mGifFrameDelayTime;                   // GIF每帧间隔时间
        List<UniGif.GifTexture> mGifTexList;   // GIF序列帧贴图数组

        // 是否展示自定义广告标签
        bool showAdIcon = false;

        // 上次拉取Icon广告的时间
        float lastLoadTime = 0;

        // 是否自动刷新
        bool autoRefresh = false;

        // 广告位
        int adSlot = 0;

        // icon广告数据
        CTIconAd iconAd;

        // icon容器的Image组件
        Image adContainerImg;

        // 当前由本组件创建的Sprite
        Sprite mSprite;

        #region MonoBehaviour相关

        void Awake()
        {
            // Caches the Image that UpdateTexture and SetAdIconActive write to.
            iconAdContainer.onClick.AddListener(OnClick);
            adContainerImg = iconAdContainer.gameObject.GetComponent<Image>();
        }
        void Update()
        {
            //如果是GIf的话,需要遍历GIF图片列表 
            if (mGifFrameDelayTime <= Time.time && mGifTexList != null && mGifTexList.Count > 0 && showAdIcon)
            {
                // Runs only when the deadline has passed, frames exist and the ad is shown; with 3
                // frames the index goes 1, 2, 0, 1.
                mGifTextureIndex++;
                if (mGifTextureIndex >= mGifTexList.Count)
                {
                    mGifTextureIndex = 0;
                }

                Texture2D texture = mGifTexList[mGifTextureIndex].m_texture2d;

                UpdateTexture(texture);

                // The next deadline is measured from this tick using the delay of the frame just
                // drawn, so a late Update delays later frames instead of skipping them.
                mGifFrameDelayTime = Time.time + mGifTexList[mGifTextureIndex].m_delaySec;
            }
        }

        void OnDestroy()
        {
            StopAllCoroutines();
        }

        #endregion

        // 更新广告容器Image组件的图片
        void UpdateTexture(Texture2D texture)
        {
            // Wraps the whole texture in a new sprite with a centred pivot and 100 pixels per
            // unit.
            Rect rect = new Rect(0, 0, texture.width, texture.height);
            Sprite sprite = Sprite.Create(texture, rect, new Vector2(0.5f, 0.5f), 100);

            adContainerImg.sprite = sprite;
            // The previous sprite is destroyed after the Image has switched, so each GIF frame
            // does not leave a sprite behind.
            if (mSprite != null)
            {
                Destroy(mSprite);
            }
            mSprite = sprite;
        }

        // 协程方法，从指定路径拉取gif图片
        IEnumerator SetGifFromUrlCoroutine(string path)
        {
            using (WWW www = new WWW(path))
            {
                yield return www;
                // On a download error, whatever is currently shown is left as it is.
                if (!string.IsNullOrEmpty(www.error))
                {
                    yield break;
                }

                yield return StartCoroutine(UniGif.GetTextureListCoroutine(www.bytes,
                (gifTexList, loopCount, width, height) =>
                {

                    if (gifTexList != null)
                    {
                        // Sets the first deadline from frame 0's delay before publishing the list,
                        // so Update does not switch frames at once.
                        mGifFrameDelayTime = Time.time + gifTexList[0].m_delaySec;
                        mGifTexList = gifTexList;

                        // 展示Icon广告
                        SetAdIconActive(true);
                    }
                    else
                    {
                        // Clearing the list keeps Update from drawing old GIF frames over the
                        // still image.
                        mGifTexList = null;
                        Texture2D texture = www.texture;

                        if (texture != null)
                        {
                            // A texture of exactly 8 by 8 pixels is not shown, and the display
                            // stays as it was.
                            if (texture.width != 8 || texture.height != 8)
                            {
                                UpdateTexture(texture);

                                // 展示Icon广告
                                SetAdIconActive(true);
                            }

                        }
                    }
                }, FilterMode.Bilinear, TextureWrapMode.Clamp, false));
            }
        }

        // 设置广告容器是否处于激活状态
        void SetAdIconActive(bool active)
        {
            iconAdContainer.gameObject.SetActive(active);
            showAdIcon = active;

            // Hiding also drops the frames and the sprite, so Update stops animating.
            if (!active)
            {
                mGifTexList = null;
                adContainerImg.sprite = null;
            }
        }

        // 展示广告
        void ShowAdIcon()
        {
            // 获取icon广告数据
            iconAd = IconAd.fetchIconAd(adSlot);

            // 如果返回null 则重新获取缓存里的数据
            if (iconAd == null)
            {
                // An empty fetch falls back to the last ad cached for this slot; a fresh fetch
                // replaces that cache.
                iconAd = IconAd.getIconCache(adSlot);
            }
            else
            {
                // Icon广告数据保存进缓存
                IconAd.addIconCache(adSlot, iconAd);
            }

            // With neither fresh nor cached data, returns without touching the display.
            if (iconAd == null)
            {
                return;
            }

            // 广告展示记录：完成Icon展示统计
            iconAd.RecordShow();

            // 加载Icon广告gif动效
            StartCoroutine(SetGifFromUrlCoroutine(iconAd.gifUrl));
        }

        // 广告被点击后的操作
        void OnClick()
        {
            // Clicks before any ad has been fetched are ignored.
            if (iconAd != null)
            {

                // 广告点击记录：完成Icon点击统计
                iconAd.Click();

                // 清除广告缓存
                IconAd.removeIconCache(adSlot);

                // 清除该位置的广告
                IconAd.DestroyIconAd(adSlot);

                // 关闭展示
                SetAdIconActive(false);

                // 拉取下一个广告
                LoadIconAd(true);
            }
        }

        #region 一些配置

        /// <summary> 
        /// 初始化参数
        /// </summary> 
        /// <param name="tu"> 广告id </param>
        /// <param name="autoRefresh"> 是否自动刷新 </param>
        public void Init(int tu, bool autoRefresh = false)
        {
            // tu becomes the slot passed to every IconAd call.
            this.adSlot = tu;
            this.autoRefresh = autoRefresh;

            SetAdIconActive(false);
            LoadIconAd();

            // Started on each Init call; when autoRefresh is false, the loop exits before its
            // first wait.
            StartCoroutine(AutoRefreshAd());
        }

        /// <summary>
        /// 拉取广告
        /// </summary>
        /// <param name="fromClick"> 是否来自点击 </param>
        void LoadIconAd(bool fromClick = false)
        {
            // Non-click loads within 30 s of the last are dropped: after a load at 100 s,
            // automatic loads are refused through 130 s. A click load always runs and resets the
            // timer. A value of 0 means no load yet.
            if (!fromClick && lastLoadTime != 0 && Time.realtimeSinceStartup - lastLoadTime <= 30)
            {
                Debug.Log("IconAD: load time too close!");
                return;
            }
            lastLoadTime = Time.realtimeSinceStartup;

            // A new listener bound to this component receives each load's result.
            IconAd.loadIconAd(adSlot, new FetchListener(this));
        }

        /// <summary>
        /// Both outcomes call ShowAdIcon, which checks the cache, so a failed fetch can still show
        /// a cached ad.
        /// </summary>
        sealed class FetchListener : CTIconAdListener
        {
            IconAdHelper _helper;

            public FetchListener(IconAdHelper helper)
            {
                _helper = helper;
            }

            /// <summary>
            /// 拉取Icon广告内容成功
            /// </summary>
            public override void onSuccess()
            {
                // Unity objects are touched only after queueing onto the main thread, with no
                // extra delay.
                UnitThreadUtil.QueueOnMainThread(() =>
                {
                    _helper.ShowAdIcon();
                }, 0f);
            }

            /// <summary>
            /// 拉取Icon广告内容失败
            /// </summary>
            public override void onFailed()
            {
                UnitThreadUtil.QueueOnMainThread(() =>
                {
                    _helper.ShowAdIcon();
                }, 0f);
            }
        }

        // 自动刷新广告
        IEnumerator AutoRefreshAd()
        {
            // The flag is checked before each 60 s wait. A tick within 30 s of a click load is
            // dropped by LoadIconAd's throttle.
            while (autoRefresh)
            {
                // 60s刷新一次广告
                yield return new WaitForSeconds(60);
                LoadIconAd();
                Log.LogNormal("auto refresh icon");
            }
        }
        #endregion
    }
}
