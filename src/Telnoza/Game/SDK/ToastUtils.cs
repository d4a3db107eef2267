/*
 * Shows toast messages through a Toast component on a prefab that is instantiated once under the
 * shared canvas. Each call is queued with UnitThreadUtil.QueueOnMainThread before the layout is
 * touched.
 */
using UnityEngine;

namespace Telnoza.Game.SDK
{
    public class ToastUtils : CommonCanvasScript<ToastUtils>
    {

        private GameObject _toastGameObject;
        
        /// <summary>
        /// Show and ShowQueue differ only in which Toast method receives the message.
        /// </summary>
        public void Show(string msg)
        {
            UnitThreadUtil.QueueOnMainThread((() =>
            {
                var layout = GetToastLayoutScript();
                if(layout != null)
                    layout.show(msg);
            }));
        }

        public void ShowQueue(string msg)
        {
            UnitThreadUtil.QueueOnMainThread((() =>
            {
                var layout = GetToastLayoutScript();
                if(layout != null)
                    layout.showQueue(msg);
            }));
        }

        private Toast GetToastLayoutScript()
        {
            // Without the canvas transform from the base class, an error is logged and the message
            // is dropped.
            if (_commonCanvasTransform == null)
            {
                Debug.LogError("_commonCanvasTransform is null...");
                return null;
            }
            
            // The prefab instance is created on first use and reused after that. If it has been
            // destroyed, Unity's null comparison becomes true and a new one is created.
            if (_toastGameObject == null)
                _toastGameObject = Instantiate(PrefabLoader.LoadToastLayoutPrefab(), _commonCanvasTransform);
            
            return _toastGameObject == null ? null : _toastGameObject.GetComponent<Toast>();
        }
    }
}
