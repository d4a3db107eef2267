/*
 * Runs actions on the main thread. QueueOnMainThread may be called from any thread (SDK callbacks
 * come from the platform's threads); the actions are run by a hidden object's Update, the plain
 * ones on the next frame and the delayed ones once `time` seconds of real time have passed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Telnoza.Game.SDK
{
    public class UnitThreadUtil : MonoBehaviour
    {
        private static UnitThreadUtil _instance;
        private static readonly List<KeyValuePair<float, Action>> _queued = new List<KeyValuePair<float, Action>>();
        private readonly List<KeyValuePair<float, Action>> _delayed = new List<KeyValuePair<float, Action>>();

        public static void QueueOnMainThread(Action action)
        {
            QueueOnMainThread(action, 0f);
        }

        public static void QueueOnMainThread(Action action, float time)
        {
            lock (_queued)
            {
                _queued.Add(new KeyValuePair<float, Action>(time, action));
                if (_instance == null)   // also true once the object is destroyed (a new start of the player loop)
                {
                    GameObject go = new GameObject("UnitThreadUtil");
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<UnitThreadUtil>();
                }
            }
        }

        void Update()
        {
            float now = Time.realtimeSinceStartup;
            lock (_queued)
            {
                foreach (var item in _queued)
                {
                    _delayed.Add(new KeyValuePair<float, Action>(now + item.Key, item.Value));
                }
                _queued.Clear();
            }

            List<KeyValuePair<float, Action>> due = _delayed.FindAll(item => item.Key <= now);
            _delayed.RemoveAll(item => item.Key <= now);
            foreach (var item in due)
            {
                try
                {
                    item.Value();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
