// Stand-in for the Unity engine: the frame loop, Time and the lifecycle calls (Awake, OnEnable, Start, Update, ... OnDestroy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static int frameCount { get; internal set; }

		internal static void Reset()
		{
			time = deltaTime = unscaledTime = unscaledDeltaTime = 0f;
			frameCount = 0;
		}
	}

	// The host's and the tests' handle on the engine: runs frames on simulated time.
	public static class EngineLoop
	{
		static readonly List<GameObject> gameObjects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		static float fixedTimeLeft;
		// Unity's default fixed timestep.
		const float FixedDeltaTime = 0.02f;

		public static event Action Resetting;
		// Per-frame work of other stand-ins (tweens, agents, the UI...), given the frame's scaled deltaTime.
		public static event Action<float> BeforeUpdate;
		public static event Action<float> AfterLateUpdate;

		internal static void RegisterGameObject(GameObject go) { if (!go.isAsset) gameObjects.Add(go); }

		internal static void RegisterBehaviour(MonoBehaviour behaviour) { if (!behaviour.owner.isAsset) behaviours.Add(behaviour); }

		internal static List<GameObject> SceneObjects()
		{
			List<GameObject> result = new List<GameObject>(gameObjects.Count);
			foreach (GameObject go in gameObjects)
				if (!go.isDestroyed && !go.isAsset) result.Add(go);
			return result;
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		public static void RunFrame(float deltaTime)
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = deltaTime;
			Time.unscaledTime += deltaTime;
			// deltaTime always equals the unscaled delta, since this Time has no timeScale; in
			// Unity it is the unscaled delta times Time.timeScale.
			Time.deltaTime = deltaTime;
			Time.time += Time.deltaTime;

			Raise(BeforeUpdate, Time.deltaTime);
			RunStarts();

			fixedTimeLeft += Time.deltaTime;
			float frameDelta = Time.deltaTime;
			// Nothing caps the catch-up here: a 1-second frame runs about 50 FixedUpdate calls (1
			// / 0.02), where Unity limits a frame's fixed steps by Time.maximumDeltaTime.
			while (fixedTimeLeft >= FixedDeltaTime)
			{
				fixedTimeLeft -= FixedDeltaTime;
				Time.deltaTime = FixedDeltaTime;
				CallOnRunning("FixedUpdate");
			}
			Time.deltaTime = frameDelta;

			CallOnRunning("Update");
			Coroutines.StepFrame();
			CallOnRunning("LateUpdate");
			Raise(AfterLateUpdate, Time.deltaTime);
			// OnGUI runs once per frame here; Unity calls it several times per frame, once per GUI
			// event such as layout and repaint.
			CallOnRunning("OnGUI");
			Coroutines.StepEndOfFrame();
			FlushDestroys();
			gameObjects.RemoveAll(go => go.isDestroyed);
			behaviours.RemoveAll(b => b.isDestroyed);
		}

		// Destroys every object and clears the engine's state; other stand-ins drop theirs on Resetting.
		public static void Reset()
		{
			foreach (GameObject go in SceneObjects())
				if (go.transform.parent == null) Lifecycle.DestroyNow(go);
			gameObjects.Clear();
			behaviours.Clear();
			pendingDestroys.Clear();
			fixedTimeLeft = 0f;
			Coroutines.Clear();
			Time.Reset();
			Resources.Clear();
			PlayerPrefs.Clear();
			Application.Reset();
			Resetting?.Invoke();
		}

		static void Raise(Action<float> handlers, float deltaTime)
		{
			if (handlers == null) return;
			foreach (Action<float> handler in handlers.GetInvocationList())
			{
				try { handler(deltaTime); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}

		static void RunStarts()
		{
			// Objects made in a Start get their own Start in the same frame.
			for (int pass = 0; pass < 10; pass++)
			{
				bool any = false;
				foreach (MonoBehaviour b in behaviours.ToArray())
				{
					if (b.started || !b.isActiveAndEnabled || !b.awoken) continue;
					b.started = true;
					any = true;
					object result = Lifecycle.CallMessage(b, "Start", null);
					if (result is IEnumerator routine && b.isActiveAndEnabled) b.StartCoroutine(routine);
				}
				if (!any) break;
			}
		}

		static void CallOnRunning(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.started && b.isActiveAndEnabled && Lifecycle.HasMessage(b.GetType(), message)) Lifecycle.CallMessage(b, message, null);
		}

		static void FlushDestroys()
		{
			if (pendingDestroys.Count == 0) return;
			List<KeyValuePair<Object, float>> due = pendingDestroys.FindAll(p => p.Value <= Time.time);
			pendingDestroys.RemoveAll(p => p.Value <= Time.time);
			foreach (KeyValuePair<Object, float> p in due) Lifecycle.DestroyNow(p.Key);
		}
	}

	internal static class Lifecycle
	{
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		// While above zero, new components wait for their Awake/OnEnable (a copy or a prefab being built).
		internal static int suspended;

		static MethodInfo FindMessage(Type type, string name)
		{
			if (!messages.TryGetValue(type, out Dictionary<string, MethodInfo> byName))
				messages[type] = byName = new Dictionary<string, MethodInfo>();
			if (byName.TryGetValue(name, out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
			{
				// The form without parameters first; OnApplicationPause and the like take one.
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					int count = m.GetParameters().Length;
					if (count == 0) { found = m; break; }
					if (count == 1 && found == null) found = m;
				}
				if (found != null) break;
			}
			byName[name] = found;
			return found;
		}

		internal static bool HasMessage(Type type, string name) { return FindMessage(type, name) != null; }

		internal static object CallMessage(Object target, string name, object argument)
		{
			MethodInfo method = FindMessage(target.GetType(), name);
			if (method == null) return null;
			try
			{
				return method.Invoke(target, method.GetParameters().Length == 0 ? null : new object[] { argument });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				return null;
			}
		}

		internal static Component AddComponent(GameObject go, Type type, bool applyDefaults)
		{
			if (!Object.IsAlive(go)) return null;
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (type == typeof(RectTransform) && !(go.transformComponent is RectTransform)) ReplaceTransform(go);
				return go.transformComponent;
			}
			if (type.IsDefined(typeof(DisallowMultipleComponent), true) && go.GetComponent(type) != null) return null;
			// A copy or a prefab being built lists its required components itself.
			if (suspended == 0) foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type t in new[] { required.m_Type0, required.m_Type1, required.m_Type2 })
					if (t != null && go.GetComponent(t) == null) AddComponent(go, t, applyDefaults);
			}
			Component component = (Component)Activator.CreateInstance(type, true);
			component.owner = go;
			go.components.Add(component);
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null) EngineLoop.RegisterBehaviour(behaviour);
			if (applyDefaults && suspended == 0) Serializer.ApplyDefaults(component, go, 0);
			if (behaviour != null) UpdateState(behaviour);
			return component;
		}

		static void ReplaceTransform(GameObject go)
		{
			Transform old = go.transformComponent;
			RectTransform rect = new RectTransform();
			rect.owner = go;
			rect.CopyPoseFrom(old);
			rect.parentTransform = old.parentTransform;
			if (old.parentTransform != null) old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = rect;
			foreach (Transform child in old.children)
			{
				child.parentTransform = rect;
				rect.children.Add(child);
			}
			old.children.Clear();
			old.isDestroyed = true;
			go.components[go.components.IndexOf(old)] = rect;
			go.transformComponent = rect;
		}

		// Brings a behaviour's Awake / OnEnable / OnDisable up to date with its object's active state.
		internal static void UpdateState(MonoBehaviour b)
		{
			if (suspended > 0 || b.isDestroyed || b.owner == null) return;
			bool active = b.owner.activeInHierarchy;
			if (active && !b.awoken)
			{
				b.awoken = true;
				CallMessage(b, "Awake", null);
				if (b.isDestroyed) return;
				active = b.owner.activeInHierarchy;
			}
			bool shouldBeEnabled = active && b.enabled;
			if (shouldBeEnabled && !b.onEnableCalled)
			{
				b.onEnableCalled = true;
				CallMessage(b, "OnEnable", null);
			}
			else if (!shouldBeEnabled && b.onEnableCalled)
			{
				b.onEnableCalled = false;
				CallMessage(b, "OnDisable", null);
			}
			if (!active) b.StopAllCoroutines();
		}

		internal static void HierarchyActivationChanged(GameObject root)
		{
			if (suspended > 0) return;
			foreach (MonoBehaviour b in BehavioursIn(root)) UpdateState(b);
		}

		static List<MonoBehaviour> BehavioursIn(GameObject root)
		{
			List<MonoBehaviour> result = new List<MonoBehaviour>();
			List<GameObject> objects = new List<GameObject>();
			CollectObjects(root, objects);
			foreach (GameObject go in objects)
				foreach (Component c in go.components)
					if (c is MonoBehaviour b) result.Add(b);
			return result;
		}

		internal static void CollectObjects(GameObject root, List<GameObject> into)
		{
			into.Add(root);
			foreach (Transform child in root.transformComponent.children) CollectObjects(child.owner, into);
		}

		internal static void DestroyNow(Object obj)
		{
			if (!Object.IsAlive(obj)) return;
			if (obj is GameObject go)
			{
				List<MonoBehaviour> found = BehavioursIn(go);
				foreach (MonoBehaviour b in found) Disable(b);
				foreach (MonoBehaviour b in found)
					if (b.awoken && !b.isDestroyed) CallMessage(b, "OnDestroy", null);
				List<GameObject> objects = new List<GameObject>();
				CollectObjects(go, objects);
				if (go.transformComponent.parentTransform != null) go.transformComponent.parentTransform.children.Remove(go.transformComponent);
				foreach (GameObject o in objects)
				{
					foreach (Component c in o.components) c.isDestroyed = true;
					o.isDestroyed = true;
				}
			}
			else if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			}
			else if (obj is Component component)
			{
				if (component is MonoBehaviour b)
				{
					Disable(b);
					if (b.awoken) CallMessage(b, "OnDestroy", null);
				}
				component.isDestroyed = true;
				component.owner.components.Remove(component);
			}
			else
			{
				if (obj is ScriptableObject)
				{
					CallMessage(obj, "OnDisable", null);
					CallMessage(obj, "OnDestroy", null);
				}
				obj.isDestroyed = true;
			}
		}

		static void Disable(MonoBehaviour b)
		{
			b.StopAllCoroutines();
			if (b.onEnableCalled)
			{
				b.onEnableCalled = false;
				CallMessage(b, "OnDisable", null);
			}
		}
	}
}
