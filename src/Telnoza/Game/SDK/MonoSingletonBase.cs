/*
 * Generic base that returns the single T component, kept on one named GameObject that is found or
 * created on demand and survives scene loads. Every derived singleton shares that GameObject, so
 * several managers can sit on it.
 */
using UnityEngine;

namespace Telnoza.Game.SDK
{
    public class MonoSingletonBase<T> : MonoBehaviour where T : MonoBehaviour
    {
        private const string GameManagerName = "TelnozaGameManager";

        private static T _instance;

        public static T Instance
        {
            get
            {
                // Searches by name on each access and overwrites the cached field; GameObject.Find
                // skips inactive objects, so an inactive manager object leads to a second one.
                GameObject go = GameObject.Find(GameManagerName);

                if (go == null)
                {
                    go = new GameObject(GameManagerName);
                    DontDestroyOnLoad(go);
                }

                _instance = go.GetComponent<T>();
                if (_instance == null)
                    _instance = go.AddComponent<T>();

                return _instance;
            }
        }

        /// <summary>
        /// 析构掉自身的实例 不调用则游戏内永久存在
        /// </summary>
        protected void RemoveInstance()
        {
            GameObject go = GameObject.Find(GameManagerName);

            if (go != null)
            {
                T manager = go.GetComponent<T>();
                if (manager != null)
                {
                    // Removes only the T component; the shared GameObject and any other managers
                    // on it remain.
                    Destroy(manager);
                }
            }
        }
    }


}
