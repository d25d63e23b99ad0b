// Stand-in for the Unity engine: the base object (name, identity, destroyed equals null, Destroy, Instantiate, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Flags]
	public enum HideFlags
	{
		None = 0,
		HideInHierarchy = 1,
		HideInInspector = 2,
		DontSaveInEditor = 4,
		NotEditable = 8,
		DontSaveInBuild = 16,
		DontUnloadUnusedAsset = 32,
		DontSave = 52,
		HideAndDontSave = 61
	}

	public class Object
	{
		static int nextInstanceId;
		readonly int instanceId = ++nextInstanceId;
		string objectName = "";
		internal bool isDestroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value ?? ""; }
		}

		public HideFlags hideFlags { get; set; }

		public int GetInstanceID() { return instanceId; }

		public override int GetHashCode() { return instanceId; }

		public override bool Equals(object other)
		{
			if (other == null) return !IsAlive(this);
			Object otherObject = other as Object;
			return (object)otherObject != null && this == otherObject;
		}

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		internal static bool IsAlive(Object o) { return (object)o != null && !o.isDestroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool aliveA = IsAlive(a), aliveB = IsAlive(b);
			if (!aliveA || !aliveB) return aliveA == aliveB;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return IsAlive(o); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (!IsAlive(obj)) return;
			EngineLoop.ScheduleDestroy(obj, t);
		}

		public static Object Instantiate(Object original) { return Cloner.Instantiate(original, null, false, null, null); }
		public static Object Instantiate(Object original, Transform parent) { return Cloner.Instantiate(original, parent, false, null, null); }
		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return Cloner.Instantiate(original, parent, instantiateInWorldSpace, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Instantiate(original, null, true, position, rotation); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Cloner.Instantiate(original, parent, true, position, rotation); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Instantiate(original, null, false, null, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Cloner.Instantiate(original, parent, false, null, null); }
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Cloner.Instantiate(original, parent, worldPositionStays, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Cloner.Instantiate(original, null, true, position, rotation); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Cloner.Instantiate(original, parent, true, position, rotation); }

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object FindObjectOfType(Type type)
		{
			Object[] found = FindObjectsOfType(type);
			return found.Length > 0 ? found[0] : null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			Object[] found = FindObjectsOfType(typeof(T));
			T[] result = new T[found.Length];
			for (int i = 0; i < found.Length; i++) result[i] = (T)found[i];
			return result;
		}

		// Components on active scene objects (and active scene objects themselves); no assets, nothing inactive.
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> result = new List<Object>();
			foreach (GameObject go in EngineLoop.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsAssignableFrom(typeof(GameObject))) result.Add(go);
				foreach (Component c in go.components)
					if (IsAlive(c) && type.IsInstanceOfType(c)) result.Add(c);
			}
			return result.ToArray();
		}
	}
}
