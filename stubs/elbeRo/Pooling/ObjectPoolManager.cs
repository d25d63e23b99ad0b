// Replacement for the maker's framework (elbeRo): pools of plain objects.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace elbeRo.Pooling
{
	/// <summary>An object that is reused through the ObjectPoolManager; OnReturnedToPool clears it for its next use.</summary>
	public interface IPoolObject
	{
		void OnReturnedToPool();
	}

	public static class ObjectPoolManager
	{
		private static readonly Dictionary<Type, Stack<IPoolObject>> pools = new Dictionary<Type, Stack<IPoolObject>>();

		static ObjectPoolManager()
		{
			EngineLoop.Resetting += () => pools.Clear();
		}

		/// <summary>A pooled (or new) T, passed to init before it is handed out.</summary>
		public static T CreateObject<T>(Action<T> init = null) where T : class, IPoolObject, new()
		{
			T result = null;
			Stack<IPoolObject> pool;
			if (pools.TryGetValue(typeof(T), out pool) && pool.Count > 0)
			{
				result = (T)pool.Pop();
			}
			if (result == null)
			{
				result = new T();
			}
			if (init != null)
			{
				init(result);
			}
			return result;
		}

		/// <summary>A pooled (or new) T; the previous object, when given, goes back to the pool first.</summary>
		public static T CreateObject<T>(IPoolObject previous) where T : class, IPoolObject, new()
		{
			if (previous != null)
			{
				ReturnObject(previous);
			}
			return CreateObject<T>((Action<T>)null);
		}

		public static void ReturnObject(IPoolObject obj)
		{
			if (obj == null) return;

			obj.OnReturnedToPool();

			Stack<IPoolObject> pool;
			if (!pools.TryGetValue(obj.GetType(), out pool))
			{
				pool = new Stack<IPoolObject>();
				pools.Add(obj.GetType(), pool);
			}
			if (!pool.Contains(obj))
			{
				pool.Push(obj);
			}
		}
	}
}
