/*
 * Shows and hides a loading overlay on the shared common canvas, creating the overlay from its
 * prefab the first time it is needed and reusing it afterwards. Both calls go through
 * UnitThreadUtil.QueueOnMainThread with zero delay before they touch any Unity object.
 */
using UnityEngine;

namespace Telnoza.Game.SDK
{
    public class LoadingUtil : CommonCanvasScript<LoadingUtil>
    {
        /// <summary>
        /// Overlay instance created on demand; it stays null until a Show or Hide call finds the
        /// canvas transform set.
        /// </summary>
        private GameObject _gameObject;

        public void Show()
        {
            UnitThreadUtil.QueueOnMainThread(() =>
            {
                Loading loading = GetLayoutScript();
                if (loading != null)
                    loading.Show();
            }, 0f);
        }

        public void Hide()
        {
            UnitThreadUtil.QueueOnMainThread(() =>
            {
                Loading loading = GetLayoutScript();
                if (loading != null)
                    loading.Hide();
            }, 0f);
        }

        /// <summary>
        /// 获得脚本
        /// </summary>
        /// <returns></returns>
        private Loading GetLayoutScript()
        {
            // Without the canvas there is no parent to attach to, so Show and Hide do nothing and
            // only log.
            if (_commonCanvasTransform == null)
            {
                Debug.LogError("_commonCanvasTransform is null...");
                return null;
            }

            // Instantiated once and parented under the canvas; later calls reuse this same
            // instance, so Show and Hide always act on one overlay.
            if (_gameObject == null)
                _gameObject = GameObject.Instantiate(PrefabLoader.LoadLoadingLayoutPrefab(), _commonCanvasTransform);

            if (_gameObject == null)
                return null;

            return _gameObject.GetComponent<Loading>();
        }
    }
}
