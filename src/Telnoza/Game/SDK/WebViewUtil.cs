/*
 * Opens URLs in a WebView component on a layout prefab that is instantiated once under the shared
 * canvas. Each call is queued with UnitThreadUtil.QueueOnMainThread, and the URL is silently
 * dropped when the canvas transform or the component is missing.
 */
using UnityEngine;

namespace Telnoza.Game.SDK
{
    public class WebViewUtil : CommonCanvasScript<WebViewUtil>
    {
        private GameObject _gameObject;

        public void OpenURL(string url)
        {
            UnitThreadUtil.QueueOnMainThread((() =>
            {
                var layout = GetLayoutScript();
                if (layout !=null)
                {
                    layout.OpenURL(url);
                }
            }));
        }
        
        /// <summary>
        /// Passes the close sprite, title and header position through to the WebView unchanged.
        /// </summary>
        public void OpenURL(string url, Sprite sprite_close, string title, Vector3 headerPos)
        {
            UnitThreadUtil.QueueOnMainThread((() =>
            {
                var layout = GetLayoutScript();
                if (layout !=null)
                {
                    layout.OpenURL(url,sprite_close,title,headerPos);
                }
            }));
        }

        public void OpenURL_NoContent(string url)
        {
            UnitThreadUtil.QueueOnMainThread((() =>
            {
                var layout = GetLayoutScript();
                if (layout !=null)
                {
                    layout.OpenURL_NoContent(url);
                }
            }));
        }

        private WebView GetLayoutScript()
        {

            if (_commonCanvasTransform == null)
            {
                Debug.LogError("_commonCanvasTransform is null...");
                return null;
            }

            // The prefab instance is created on first use and reused after that. A destroyed
            // instance compares equal to null in Unity, so it is created again.
            if (_gameObject == null)
                _gameObject = Instantiate(PrefabLoader.LoadWebViewLayoutPrefab(), _commonCanvasTransform);

            return _gameObject == null ? null : _gameObject.GetComponent<WebView>();
        }
    }
}
