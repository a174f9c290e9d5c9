using System;
using System.Collections.Generic;
using System.Reflection;

namespace com.branevia.events
{
	/// <summary>
	/// Dispatcher of plain events, such as the game's pause and unpause. The number given with a
	/// listener is its priority: a dispatch reaches every listener, the higher priorities first and,
	/// among equals, the earlier added first.
	/// </summary>
	public class EventDispatcher
	{
		private List<KeyValuePair<int, BaseEventHandler>> _listeners = new List<KeyValuePair<int, BaseEventHandler>>();

		public void AddListener(int p_priority, BaseEventHandler p_handler)
		{
			int index = 0;
			while (index < _listeners.Count && _listeners[index].Key >= p_priority)
				index++;
			_listeners.Insert(index, new KeyValuePair<int, BaseEventHandler>(p_priority, p_handler));
		}

		/// <summary>
		/// Removes the listener added with the same priority and handler.
		/// </summary>
		public void RemoveListener(int p_priority, BaseEventHandler p_handler)
		{
			_listeners.Remove(new KeyValuePair<int, BaseEventHandler>(p_priority, p_handler));
		}

		/// <summary>
		/// Listeners added or removed by a handler take effect from the next dispatch.
		/// </summary>
		public void Dispatch(BaseEvent p_event)
		{
			foreach (KeyValuePair<int, BaseEventHandler> listener in _listeners.ToArray())
				listener.Value(p_event);
		}
	}

	/// <summary>
	/// Dispatcher of events named by TType, each heard by the handlers added for its name, in the
	/// order they were added.
	/// </summary>
	public class EventDispatcher<TType, THandler>
	{
		private Dictionary<TType, List<THandler>> _listeners = new Dictionary<TType, List<THandler>>();

		public void AddListener(TType p_type, THandler p_handler)
		{
			List<THandler> handlers;
			if (!_listeners.TryGetValue(p_type, out handlers))
				_listeners[p_type] = handlers = new List<THandler>();
			handlers.Add(p_handler);
		}

		public void RemoveAllListeners(TType p_type)
		{
			_listeners.Remove(p_type);
		}

		/// <summary>
		/// Sends a plain event of that name; dispatchers whose handlers take their own event class
		/// override this to build it.
		/// </summary>
		public virtual void Dispatch(TType p_type, params object[] p_args)
		{
			Dispatch(new BaseEvent<TType>(p_type, p_args));
		}

		public void Dispatch(BaseEvent<TType> p_event)
		{
			List<THandler> handlers;
			if (!_listeners.TryGetValue(p_event.type, out handlers))
				return;
			foreach (THandler handler in handlers.ToArray())
			{
				try
				{
					((Delegate)(object)handler).DynamicInvoke(p_event);
				}
				catch (TargetInvocationException e)
				{
					// The handler's own exception goes on, not the reflection wrapper.
					throw e.InnerException;
				}
			}
		}
	}
}
