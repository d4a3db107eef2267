using System;

using UnityEngine;

namespace Telnoza.Game.SDK
{
    /// <summary>
    /// Event payload that carries one arbitrary object for listeners to cast back to its real type.
    /// </summary>
    public class ObjArgs : EventArgs
    {
        public object data;
    }

    /// <summary>
    /// Mixed 事件管理器
    /// </summary>
    public class EventManager : TSingleton<EventManager>, IDisposable
    {
        private TEventDispatcher<object> m_eventDispatcher;
        private EventManager()
        {
            m_eventDispatcher = new TEventDispatcher<object>();
        }
        public void Dispose()
        {
            m_eventDispatcher.Dispose();
        }

        public void AddEventListener(string eventID, EventHandler<EventArgs> function)
        {
            m_eventDispatcher.AddEventListener(eventID, function);
        }

        public void RemoveEventListener(string eventID, EventHandler<EventArgs> function)
        {
            m_eventDispatcher.RemoveEventListener(eventID, function);
        }

        public void DispatchEvent(string eventID, object dispatcher = null, EventArgs param = null)
        {
            m_eventDispatcher.DispatchEvent(eventID, dispatcher, param);
        }
    }
}
