// Replacement for the maker's framework (elbeRo): the game's event bus, with pooled event objects.
using System;
using System.Collections.Generic;
using elbeRo.Pooling;
using elbeRo.Singleton;
using UnityEngine;

namespace elbeRo.EventSystems
{
	/// <summary>Base of every event; events are pooled, so OnReturnedToPool clears what a handler must not see on the next use.</summary>
	public abstract class Event : IPoolObject
	{
		public virtual void OnReturnedToPool()
		{
		}
	}

	/// <summary>
	/// Listeners are kept per event type. SendEvent takes an event of that type from the pool, lets init fill it,
	/// hands it to each listener of the type in the order they were added, then returns it to the pool.
	/// </summary>
	public sealed class EventSystem : AbstractSingleton<EventSystem>
	{
		private readonly Dictionary<Type, List<Delegate>> listeners = new Dictionary<Type, List<Delegate>>();

		public EventSystem()
		{
			elbeRo.EventSystems.Events.NetworkReachabilityMonitor.Start();
		}

		public void AddListener<T>(Action<T> listener) where T : Event
		{
			if (listener == null) return;

			List<Delegate> list;
			if (!listeners.TryGetValue(typeof(T), out list))
			{
				list = new List<Delegate>();
				listeners.Add(typeof(T), list);
			}
			list.Add(listener);
		}

		public void RemoveListener<T>(Action<T> listener) where T : Event
		{
			if (listener == null) return;

			List<Delegate> list;
			if (listeners.TryGetValue(typeof(T), out list))
			{
				int index = list.IndexOf(listener);
				if (index >= 0) list.RemoveAt(index);
			}
		}

		public void SendEvent<T>(Action<T> init = null) where T : Event, new()
		{
			T @event = ObjectPoolManager.CreateObject<T>(init);
			try
			{
				List<Delegate> list;
				if (listeners.TryGetValue(typeof(T), out list))
				{
					Delegate[] snapshot = list.ToArray();
					for (int i = 0; i < snapshot.Length; i++)
					{
						try
						{
							((Action<T>)snapshot[i])(@event);
						}
						catch (Exception exception)
						{
							Debug.LogException(exception);
						}
					}
				}
			}
			finally
			{
				ObjectPoolManager.ReturnObject(@event);
			}
		}
	}
}
