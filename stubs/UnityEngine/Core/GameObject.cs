// Stand-in for the Unity engine: game objects (active state, layer, tag, components).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Transform transformComponent;
		internal bool activeSelfValue = true;
		// A prefab loaded from Resources (or an object under one): no lifecycle, not in the scene.
		internal bool isAsset;
		string tagValue = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, false) { }

		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (Type type in components) AddComponent(type);
		}

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			isAsset = asset;
			transformComponent = new Transform();
			transformComponent.owner = this;
			components.Add(transformComponent);
			EngineLoop.RegisterGameObject(this);
		}

		public GameObject gameObject { get { return this; } }

		public Transform transform { get { return transformComponent; } }

		/// <summary>
		/// Any int is kept here; Unity accepts only layers 0 to 31.
		/// </summary>
		public int layer { get; set; }

		public string tag
		{
			get { return tagValue; }
			// Any string is accepted here, and null or empty becomes "Untagged"; Unity throws for
			// a tag that is not defined in the Tag Manager.
			set { tagValue = string.IsNullOrEmpty(value) ? "Untagged" : value; }
		}

		public bool CompareTag(string tag) { return tagValue == tag; }

		public bool activeSelf { get { return activeSelfValue; } }

		public bool activeInHierarchy { get { return !isAsset && ActiveInTree; } }

		// Active by the hierarchy's own flags (also true for an asset's active objects).
		internal bool ActiveInTree
		{
			get
			{
				if (isDestroyed || !activeSelfValue) return false;
				Transform parent = transformComponent.parentTransform;
				return parent == null || parent.owner.ActiveInTree;
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelfValue == value || isDestroyed) return;
			bool before = activeInHierarchy;
			activeSelfValue = value;
			if (before != activeInHierarchy) Lifecycle.HierarchyActivationChanged(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType) { return Lifecycle.AddComponent(this, componentType, true); }

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.isDestroyed) return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> result = new List<T>();
			foreach (Component c in components)
				if (c is T t && !c.isDestroyed) result.Add(t);
			return result.ToArray();
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			List<Component> found = new List<Component>();
			CollectInChildren(typeof(T), includeInactive, found, true);
			return found.Count > 0 ? (T)(object)found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<Component> found = new List<Component>();
			CollectInChildren(typeof(T), includeInactive, found, false);
			T[] result = new T[found.Count];
			for (int i = 0; i < found.Count; i++) result[i] = (T)(object)found[i];
			return result;
		}

		void CollectInChildren(Type type, bool includeInactive, List<Component> found, bool firstOnly)
		{
			if (isDestroyed || (!includeInactive && !ActiveInTree)) return;
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c) && !c.isDestroyed)
				{
					found.Add(c);
					if (firstOnly) return;
				}
			}
			foreach (Transform child in transformComponent.children)
			{
				child.owner.CollectInChildren(type, includeInactive, found, firstOnly);
				if (firstOnly && found.Count > 0) return;
			}
		}

		public T GetComponentInParent<T>()
		{
			T[] found = GetComponentsInParent<T>(false);
			return found.Length > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInParent<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			for (Transform t = transformComponent; t != null; t = t.parentTransform)
			{
				GameObject go = t.owner;
				if (!includeInactive && !go.ActiveInTree) continue;
				foreach (Component c in go.components)
					if (c is T match && !c.isDestroyed) found.Add(match);
			}
			return found.ToArray();
		}

		// An active scene object by name, or by path ("Parent/Child").
		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			string path = name.TrimStart('/');
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			foreach (GameObject go in EngineLoop.SceneObjects())
			{
				if (!go.activeInHierarchy || go.name != first) continue;
				if (slash < 0)
				{
					if (name.StartsWith("/") && go.transform.parent != null) continue;
					return go;
				}
				Transform found = go.transform.Find(path.Substring(slash + 1));
				if (found != null && found.gameObject.activeInHierarchy) return found.gameObject;
			}
			return null;
		}
	}
}
