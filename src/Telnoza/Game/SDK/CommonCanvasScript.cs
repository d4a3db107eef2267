/*
 * Base of the overlay helpers (toast, loading, web view, ad loading): one shared CommonCanvas,
 * instantiated from Resources "Prefabs/Canvas/CommonCanvas" by the first helper that wakes up and
 * kept across scenes, is the parent of their overlays. If the prefab cannot be loaded,
 * _commonCanvasTransform stays null.
 */
using UnityEngine;

namespace Telnoza.Game.SDK
{
    public class CommonCanvasScript<T> : MonoSingletonBase<T> where T : MonoBehaviour
    {
        private const string CommonCanvasName = "TelnozaCommonCanvas";

        protected Transform _commonCanvasTransform;

        protected virtual void Awake()
        {
            GameObject canvas = GameObject.Find(CommonCanvasName);
            if (canvas == null)
            {
                GameObject prefab = PrefabLoader.LoadCommonCanvasPrefab();
                if (prefab == null)
                {
                    return;
                }
                canvas = Instantiate(prefab);
                canvas.name = CommonCanvasName;
                DontDestroyOnLoad(canvas);
            }
            _commonCanvasTransform = canvas.transform;
        }
    }
}
