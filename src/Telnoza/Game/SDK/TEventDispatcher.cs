using System;
using System.Collections.Generic;

namespace Telnoza.Game.SDK
{
  /// <summary>
  /// Holds one combined EventHandler per string event ID. Adding a listener to an existing ID
  /// chains it onto the handler already there. Dispatch passes the typed sender through as the
  /// sender argument.
  /// </summary>
  public class TEventDispatcher<T> : IDisposable
  {
    private Dictionary<string, EventHandler<EventArgs>> m_dicEvents;

    public TEventDispatcher()
    {
      m_dicEvents = new Dictionary<string, EventHandler<EventArgs>>();
    }

    public void AddEventListener(string eventID, EventHandler<EventArgs> func)
    {
      if (m_dicEvents.ContainsKey(eventID))
        m_dicEvents[eventID] = (EventHandler<EventArgs>) Delegate.Combine(m_dicEvents[eventID], func);
      else
        m_dicEvents.Add(eventID, func);
    }

    public void Dispose()
    {
      m_dicEvents.Clear();
    }

    public void DispatchEvent(string eventID, T dispatcher, EventArgs targetEvent)
    {
      if (!m_dicEvents.ContainsKey(eventID))
        return;
      // Holding a key means a non-null handler, because RemoveEventListener deletes the key as
      // soon as the chain becomes empty.
      m_dicEvents[eventID](dispatcher, targetEvent);
    }

    public void RemoveEventListener(string eventID, EventHandler<EventArgs> func)
    {
      if (!m_dicEvents.ContainsKey(eventID))
        return;
      // Delegate.Remove takes out the last matching instance, so a handler added twice must be
      // removed twice.
      m_dicEvents[eventID] = (EventHandler<EventArgs>) Delegate.Remove(m_dicEvents[eventID], func);
      if (m_dicEvents[eventID] != null)
        return;
      m_dicEvents.Remove(eventID);
    }
  }
}
