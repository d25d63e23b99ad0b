// Replacement for the maker's framework (elbeRo): MonoBehaviour with cached transform and game object.
using UnityEngine;

namespace elbeRo.General
{
	public abstract class CachedMonoBehaviour : MonoBehaviour
	{
		private Transform transformCache;
		private GameObject gameObjectCache;

		/// <summary>Set once the application quits, so teardown code can skip work.</summary>
		protected static bool IsApplicationShuttingDown { get; private set; }

		static CachedMonoBehaviour()
		{
			EngineLoop.Resetting += () => IsApplicationShuttingDown = false;
		}

		public Transform cachedTransform
		{
			get
			{
				if (!transformCache) transformCache = transform;
				return transformCache;
			}
		}

		public GameObject cachedGameObject
		{
			get
			{
				if (!gameObjectCache) gameObjectCache = gameObject;
				return gameObjectCache;
			}
		}

		public RectTransform cachedRectTransform
		{
			get { return cachedTransform as RectTransform; }
		}

		protected virtual void Awake()
		{
		}

		protected virtual void OnEnable()
		{
		}

		protected virtual void OnApplicationQuit()
		{
			IsApplicationShuttingDown = true;
		}
	}
}
