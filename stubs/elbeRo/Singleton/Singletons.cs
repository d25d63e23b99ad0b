// Replacement for the maker's framework (elbeRo): singletons (plain objects and scene MonoBehaviours).
using System;
using elbeRo.General;
using UnityEngine;

namespace elbeRo.Singleton
{
	/// <summary>Marks a type that has one shared instance.</summary>
	public interface ISingleton
	{
	}

	/// <summary>A plain object created on first use; dropped when the engine resets.</summary>
	public abstract class AbstractSingleton<T> : ISingleton where T : class
	{
		private static T instance;

		public static T Instance
		{
			get
			{
				if (instance == null)
				{
					instance = (T)Activator.CreateInstance(typeof(T), true);
					EngineLoop.Resetting += Drop;
				}
				return instance;
			}
		}

		private static void Drop()
		{
			EngineLoop.Resetting -= Drop;
			instance = null;
		}
	}

	/// <summary>
	/// The scene's instance of T: the first one awake, or else the first one found in the scene (inactive ones included).
	/// OnAwake and OnStart stand for Awake and Start.
	/// </summary>
	public abstract class MonoBehaviourSingleton<T> : CachedMonoBehaviour, ISingleton where T : MonoBehaviour
	{
		protected static T instance;

		public static T Instance
		{
			get
			{
				if (!instance)
				{
					instance = SceneSearch.FindIncludingInactive<T>();
				}
				return instance;
			}
		}

		protected override void Awake()
		{
			base.Awake();

			if (!instance)
			{
				instance = this as T;
			}
			else if (instance != this)
			{
				Debug.LogWarning("Another instance of " + typeof(T).Name + " exists already: " + name);
			}

			OnAwake();
		}

		protected virtual void Start()
		{
			OnStart();
		}

		protected virtual void OnDestroy()
		{
			if (instance == this)
			{
				instance = null;
			}
		}

		protected virtual void OnAwake()
		{
		}

		protected virtual void OnStart()
		{
		}
	}

	/// <summary>A scene singleton that may be absent: Instance is then null. Same instance as MonoBehaviourSingleton&lt;T&gt;.Instance.</summary>
	public abstract class WeakMonoBehaviourSingleton<T> : MonoBehaviourSingleton<T> where T : MonoBehaviour
	{
	}

	/// <summary>A scene singleton that makes its own GameObject when none exists.</summary>
	public abstract class AutoCreatedMonoBehaviourSingleton<T> : MonoBehaviourSingleton<T> where T : MonoBehaviour
	{
		public static new T Instance
		{
			get
			{
				T existing = MonoBehaviourSingleton<T>.Instance;
				if (!existing)
				{
					existing = new GameObject(typeof(T).Name).AddComponent<T>();
					instance = existing;
				}
				return existing;
			}
		}
	}
}
