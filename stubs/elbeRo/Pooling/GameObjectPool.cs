// Replacement for the maker's framework (elbeRo): pool of GameObject instances per prefab.
using System;
using System.Collections.Generic;
using elbeRo.General;
using UnityEngine;

namespace elbeRo.Pooling
{
	/// <summary>
	/// Instantiate reuses an instance of the same prefab that was returned to the pool, or makes a new one.
	/// ReturnToPool sends OnReturnedToPool() to the object's components (children included), deactivates it and keeps it
	/// for reuse (a second return of a pooled object does nothing); an object that did not come from the pool is destroyed after the message.
	/// </summary>
	public static class GameObjectPool
	{
		private static readonly Dictionary<GameObject, Stack<GameObject>> pooled = new Dictionary<GameObject, Stack<GameObject>>();
		private static readonly Dictionary<GameObject, GameObject> prefabOfInstance = new Dictionary<GameObject, GameObject>();
		private static Transform poolRoot;

		static GameObjectPool()
		{
			EngineLoop.Resetting += () =>
			{
				pooled.Clear();
				prefabOfInstance.Clear();
				poolRoot = null;
			};
		}

		private static Transform PoolRoot
		{
			get
			{
				if (!poolRoot)
				{
					GameObject root = new GameObject("GameObjectPool");
					root.SetActive(false);
					poolRoot = root.transform;
				}
				return poolRoot;
			}
		}

		public static GameObject Instantiate(GameObject prefab, Transform parent)
		{
			if (!prefab) return null;
			return Place(Take(prefab, parent), prefab, parent, null, null, null);
		}

		public static GameObject Instantiate(GameObject prefab, Transform parent, Vector3 position)
		{
			if (!prefab) return null;
			return Place(Take(prefab, parent), prefab, parent, position, null, null);
		}

		/// <summary>position and rotation are in world space; initialize, when given, sees the instance before it is activated.</summary>
		public static GameObject Instantiate(GameObject prefab, Transform parent, Vector3 position, Quaternion rotation, Action<GameObject> initialize = null)
		{
			if (!prefab) return null;
			return Place(Take(prefab, parent), prefab, parent, position, rotation, initialize);
		}

		private static GameObject Take(GameObject prefab, Transform parent)
		{
			Stack<GameObject> stack;
			if (pooled.TryGetValue(prefab, out stack))
			{
				while (stack.Count > 0)
				{
					GameObject candidate = stack.Pop();
					if (candidate)
					{
						candidate.transform.SetParent(parent, false);
						return candidate;
					}
				}
			}

			GameObject instance = UnityEngine.Object.Instantiate(prefab, parent, false);
			prefabOfInstance[instance] = prefab;
			return instance;
		}

		private static GameObject Place(GameObject instance, GameObject prefab, Transform parent, Vector3? position, Quaternion? rotation, Action<GameObject> initialize)
		{
			Transform t = instance.transform;
			if (position.HasValue) t.position = position.Value;
			if (rotation.HasValue) t.rotation = rotation.Value;
			if (initialize != null) initialize(instance);
			if (instance.activeSelf != prefab.activeSelf) instance.SetActive(prefab.activeSelf);
			return instance;
		}

		public static void ReturnToPool(GameObject instance)
		{
			if (!instance) return;

			GameObject prefab;
			Stack<GameObject> stack = null;
			if (prefabOfInstance.TryGetValue(instance, out prefab) && prefab)
			{
				if (!pooled.TryGetValue(prefab, out stack))
				{
					stack = new Stack<GameObject>();
					pooled.Add(prefab, stack);
				}
				// Returned already: nothing more to do.
				if (stack.Contains(instance)) return;
			}

			MessageUtility.Broadcast(instance, "OnReturnedToPool");

			if (stack == null)
			{
				prefabOfInstance.Remove(instance);
				UnityEngine.Object.Destroy(instance);
				return;
			}

			instance.SetActive(false);
			instance.transform.SetParent(PoolRoot, false);
			stack.Push(instance);
		}
	}
}
