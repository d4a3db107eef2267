/*
 * Loads interface prefabs from fixed paths under a Resources folder and returns the prefab asset,
 * not an instance; callers such as LoadingUtil instantiate it themselves and choose the parent.
 * Each public method maps to one path constant, and every load goes through a single private
 * helper, so changing how loading works means changing only that helper.
 */
using UnityEngine;

namespace Telnoza.Game.SDK
{
    public static class PrefabLoader
    {
        /// <summary>
        /// Paths are relative to a Resources folder and written without a file extension, as
        /// Resources.Load requires; renaming or moving a prefab means updating the matching
        /// constant.
        /// </summary>
        private const string CommonCanvasPath = "Prefabs/Canvas/CommonCanvas";
        private const string DialogCanvasPath = "Prefabs/Canvas/DialogCanvas";
        private const string ToastLayoutPath = "Prefabs/Overlay/Toast";
        private const string LoadingLayoutPath = "Prefabs/Overlay/Loading";
        private const string LoadingAdLayoutPath = "Prefabs/Overlay/LoadingAd";
        private const string WebViewLayoutPath = "Prefabs/Overlay/WebView";

        //兑换中心
        private const string CouponCenterItemPath = "Prefabs/Items/ItemContent";

        /// <summary>
        /// 加载提示
        /// </summary>
        /// <returns></returns>
        public static GameObject LoadToastLayoutPrefab()
        {
            return LoadPrefabGameObjectByResource(ToastLayoutPath);
        }
        
        /// <summary>
        /// 加载界面
        /// </summary>
        /// <returns></returns>
        public static GameObject LoadLoadingLayoutPrefab()
        {
            return LoadPrefabGameObjectByResource(LoadingLayoutPath);
        }

        /// <summary>
        /// 加载界面
        /// </summary>
        /// <returns></returns>
        public static GameObject LoadLoadingAdLayoutPrefab()
        {
            return LoadPrefabGameObjectByResource(LoadingAdLayoutPath);
        }
        /// <summary>
        /// 加载webview
        /// </summary>
        /// <returns></returns>
        public static GameObject LoadWebViewLayoutPrefab()
        {
            return LoadPrefabGameObjectByResource(WebViewLayoutPath);
        }

        /// <summary>
        /// 加载兑换中心item
        /// </summary>
        /// <returns></returns>
        public static GameObject LoadCouponCenterItem()
        {
            return LoadPrefabGameObjectByResource(CouponCenterItemPath);
        }

        /// <summary>
        /// 加载画布
        /// </summary>
        /// <returns></returns>
        public static GameObject LoadCommonCanvasPrefab()
        {
            return LoadPrefabGameObjectByResource(CommonCanvasPath);
        }

        /// <summary>
        /// 加载对话框
        /// </summary>
        /// <returns></returns>
        public static GameObject LoadDialogCanvasPrefab()
        {
            return LoadPrefabGameObjectByResource(DialogCanvasPath);
        }

        /// <summary>
        /// 资源加载
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private static GameObject LoadPrefabGameObjectByResource(string path)
        {
            // Returns null when nothing at the path loads as a GameObject, so callers must check
            // before instantiating. Repeated calls hand back the same loaded asset, not a new
            // copy.
            return Resources.Load<GameObject>(path);
        }
    }
}
