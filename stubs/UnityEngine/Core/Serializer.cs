// Stand-in for the Unity engine: the serializer's rules (which fields, defaults), placeholders and Instantiate's deep copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Serialization;

namespace UnityEngine
{
	// Blank stand-ins for serialized references nothing sets (missing art): engine types, plus types other stand-ins register.
	public static class Placeholders
	{
		static readonly List<Type> registered = new List<Type>();
		static int depth;

		public static void Register(Type type)
		{
			if (!registered.Contains(type)) registered.Add(type);
		}

		internal static bool IsHierarchyType(Type type) { return type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type); }

		internal static bool Applies(Type type)
		{
			if (!typeof(Object).IsAssignableFrom(type) || type.IsAbstract) return false;
			if (type == typeof(Object) || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour) || type == typeof(ScriptableObject)) return false;
			// Placeholders carry no placeholder objects of their own.
			if (depth > 0 && IsHierarchyType(type)) return false;
			if (Serializer.IsEngineType(type)) return true;
			foreach (Type r in registered)
				if (r.IsAssignableFrom(type)) return true;
			return false;
		}

		/// <summary>
		/// Unity leaves an object reference that nothing set as null. This stub instead fills it
		/// with a blank object named after the field, and gives null only when building that object
		/// throws.
		/// </summary>
		internal static Object Create(Type type, GameObject owner, string fieldName)
		{
			try
			{
				if (IsHierarchyType(type))
				{
					GameObject child = new GameObject(fieldName, owner == null || owner.isAsset);
					if (owner != null)
					{
						// The blank GameObject is hung under its owner, so the owner's childCount,
						// GetChild and Find show a child that Unity, having no such object, would
						// never show.
						child.transformComponent.parentTransform = owner.transformComponent;
						owner.transformComponent.children.Add(child.transformComponent);
					}
					if (type == typeof(GameObject)) return child;
					depth++;
					try
					{
						// What the type requires comes first, also while a prefab is being built (a blank layout group has its RectTransform).
						foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
							foreach (Type t in new[] { required.m_Type0, required.m_Type1, required.m_Type2 })
								if (t != null && child.GetComponent(t) == null) Lifecycle.AddComponent(child, t, false);
						Component component = Lifecycle.AddComponent(child, type, false);
						// Blank art catches no pointer: it must not block what lies under it.
						if (component is UI.Graphic graphic) graphic.raycastTarget = false;
						if (component != null && !Serializer.IsEngineType(type)) Serializer.ApplyDefaults(component, child, 0);
						return component;
					}
					finally { depth--; }
				}
				if (typeof(ScriptableObject).IsAssignableFrom(type))
				{
					ScriptableObject asset = ScriptableObject.CreateInstance(type);
					asset.name = fieldName;
					return asset;
				}
				Object blank = (Object)Activator.CreateInstance(type, true);
				blank.name = fieldName;
				return blank;
			}
			catch (Exception)
			{
				return null;
			}
		}
	}

	internal static class Serializer
	{
		static readonly Dictionary<Type, FieldInfo[]> markedFields = new Dictionary<Type, FieldInfo[]>();
		static readonly Dictionary<Type, FieldInfo[]> stateFields = new Dictionary<Type, FieldInfo[]>();
		internal static readonly object Skip = new object();

		internal static bool IsEngineType(Type type)
		{
			string ns = type.Namespace;
			return ns != null && (ns == "UnityEngine" || ns.StartsWith("UnityEngine.", StringComparison.Ordinal));
		}

		static bool IsBaseType(Type t)
		{
			return t == null || t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject) || t == typeof(ValueType);
		}

		// Fields Unity's serializer keeps: public or [SerializeField], not [NonSerialized], not static, const or readonly.
		internal static FieldInfo[] MarkedFields(Type type)
		{
			if (markedFields.TryGetValue(type, out FieldInfo[] cached)) return cached;
			List<FieldInfo> result = new List<FieldInfo>();
			List<Type> chain = new List<Type>();
			for (Type t = type; !IsBaseType(t); t = t.BaseType) chain.Insert(0, t);
			foreach (Type t in chain)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) result.Add(f);
				}
			}
			return markedFields[type] = result.ToArray();
		}

		// The state a copy or the data fills: serialized fields, and at the levels of engine types every instance field
		// (their stand-ins keep state in private fields).
		internal static FieldInfo[] StateFields(Type type)
		{
			if (stateFields.TryGetValue(type, out FieldInfo[] cached)) return cached;
			List<FieldInfo> result = new List<FieldInfo>();
			for (Type t = type; !IsBaseType(t); t = t.BaseType)
			{
				bool engine = IsEngineType(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (engine || f.IsPublic || f.IsDefined(typeof(SerializeField), false)) result.Add(f);
				}
			}
			return stateFields[type] = result.ToArray();
		}

		internal static string[] FormerNames(FieldInfo field)
		{
			object[] attributes = field.GetCustomAttributes(typeof(FormerlySerializedAsAttribute), false);
			string[] names = new string[attributes.Length];
			for (int i = 0; i < attributes.Length; i++) names[i] = ((FormerlySerializedAsAttribute)attributes[i]).oldName;
			return names;
		}

		static bool IsListType(Type type) { return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>); }

		internal static Type ElementType(Type type) { return type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0]; }

		// A plain class or struct the serializer writes field by field: [Serializable], not from System, not an engine object.
		internal static bool IsPlainSerializable(Type type)
		{
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type)) return false;
			if (typeof(Delegate).IsAssignableFrom(type) || type.IsArray || IsListType(type)) return false;
			string ns = type.Namespace ?? "";
			if (ns == "System" || ns.StartsWith("System.", StringComparison.Ordinal)) return false;
			return type.IsDefined(typeof(SerializableAttribute), false);
		}

		// What Unity's serializer leaves in fields nothing wrote: empty arrays and lists, "", new plain objects, placeholders.
		internal static void ApplyDefaults(object target, GameObject owner, int depth)
		{
			if (target == null || depth > 7 || IsEngineType(target.GetType())) return;
			foreach (FieldInfo field in MarkedFields(target.GetType()))
			{
				Type type = field.FieldType;
				object value = field.GetValue(target);
				if (value == null)
				{
					if (type == typeof(string)) value = "";
					else if (type.IsArray && type.GetArrayRank() == 1) value = Array.CreateInstance(type.GetElementType(), 0);
					else if (IsListType(type)) value = Activator.CreateInstance(type);
					// Deep inside an asset (a graph's actions and conditions) an object field nothing set stays empty: no free-standing blank object.
					else if (typeof(Object).IsAssignableFrom(type)) value = Placeholders.Applies(type) && !(owner == null && depth > 1 && Placeholders.IsHierarchyType(type)) ? Placeholders.Create(type, owner, field.Name) : null;
					else if (IsPlainSerializable(type) && !type.IsAbstract && !type.IsInterface && !type.ContainsGenericParameters) value = NewInstance(type);
					if (value != null) field.SetValue(target, value);
				}
				else if (!type.IsPrimitive && !type.IsEnum && !(value is Object) && !(value is string))
				{
					if (value is IList list)
					{
						foreach (object element in list)
							if (element != null && IsPlainSerializable(element.GetType()) && !element.GetType().IsValueType) ApplyDefaults(element, owner, depth + 1);
					}
					else if (IsPlainSerializable(value.GetType()))
					{
						ApplyDefaults(value, owner, depth + 1);
						if (value.GetType().IsValueType) field.SetValue(target, value);
					}
				}
			}
		}

		internal static object NewInstance(Type type)
		{
			try { return Activator.CreateInstance(type, true); }
			catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(type); }
		}

		// Awake then OnEnable, as Unity calls them for a created or loaded ScriptableObject.
		// (Objects they make meanwhile live normally, even while a prefab is being built.)
		internal static void Awaken(Object asset)
		{
			int suspended = Lifecycle.suspended;
			Lifecycle.suspended = 0;
			try
			{
				Lifecycle.CallMessage(asset, "Awake", null);
				Lifecycle.CallMessage(asset, "OnEnable", null);
			}
			finally { Lifecycle.suspended = suspended; }
		}

		// Types whose values Unity's serializer keeps (the System collections other than List<> it leaves out).
		static bool IsKeptType(Type type)
		{
			if (type.IsArray) return IsKeptType(type.GetElementType());
			if (IsListType(type)) return IsKeptType(type.GetGenericArguments()[0]);
			string ns = type.Namespace ?? "";
			if (type.IsGenericType && (ns == "System" || ns.StartsWith("System.", StringComparison.Ordinal))) return false;
			return true;
		}

		internal static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
		{
			foreach (FieldInfo field in StateFields(from.GetType()))
			{
				if (!IsEngineType(field.DeclaringType) && !IsKeptType(field.FieldType)) continue;
				object value = CopyValue(field.GetValue(from), map, depth);
				if (value != Skip) field.SetValue(to, value);
			}
		}

		// A serialized value's copy: objects re-pointed into the copied hierarchy, arrays, lists and plain objects copied deeply.
		internal static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
		{
			if (value == null) return null;
			if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
			Type type = value.GetType();
			if (type.IsPrimitive || type.IsEnum || value is string || value is decimal) return value;
			if (value is Delegate) return Skip;
			if (depth > 10) return null;
			if (value is Array array)
			{
				if (array.Rank != 1) return Skip;
				Array result = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					object element = CopyValue(array.GetValue(i), map, depth + 1);
					if (element != Skip) result.SetValue(element, i);
				}
				return result;
			}
			if (IsListType(type))
			{
				IList result = (IList)Activator.CreateInstance(type);
				foreach (object element in (IList)value)
				{
					object copied = CopyValue(element, map, depth + 1);
					result.Add(copied == Skip ? null : copied);
				}
				return result;
			}
			if (value is IDictionary dictionary)
			{
				IDictionary result = (IDictionary)Activator.CreateInstance(type);
				foreach (DictionaryEntry entry in dictionary) result[entry.Key] = entry.Value;
				return result;
			}
			if (type.IsValueType && (IsEngineType(type) || !IsPlainSerializable(type))) return value;
			if (!IsPlainSerializable(type)) return Skip;
			object instance = NewInstance(type);
			CopyFields(value, instance, map, depth + 1);
			return instance;
		}
	}

	internal static class Cloner
	{
		internal static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
		{
			if (!Object.IsAlive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is GameObject go) return CloneHierarchy(go, parent, worldSpace, position, rotation, null);
			if (original is Component component)
			{
				Component[] result = new Component[1];
				CloneHierarchy(component.gameObject, parent, worldSpace, position, rotation, map => result[0] = (Component)map[component]);
				return result[0];
			}
			Dictionary<Object, Object> assetMap = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			Object clone = (Object)Serializer.NewInstance(original.GetType());
			assetMap[original] = clone;
			Serializer.CopyFields(original, clone, assetMap, 0);
			clone.name = original.name + "(Clone)";
			if (clone is ScriptableObject) Serializer.Awaken(clone);
			return clone;
		}

		static GameObject CloneHierarchy(GameObject original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation, Action<Dictionary<Object, Object>> pick)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<Component> originals = new List<Component>();
			GameObject root;
			Lifecycle.suspended++;
			try
			{
				root = CopyStructure(original, map, originals);
				root.name = original.name + "(Clone)";
				Transform t = root.transformComponent;
				if (parent != null)
				{
					t.parentTransform = parent;
					parent.children.Add(t);
				}
				if (position.HasValue)
				{
					t.position = position.Value;
					t.rotation = rotation.Value;
				}
				else if (parent == null || worldSpace)
				{
					t.position = original.transform.position;
					t.rotation = original.transform.rotation;
				}
				foreach (Component from in originals)
					if (!(from is Transform)) Serializer.CopyFields(from, map[from], map, 0);
				if (pick != null) pick(map);
			}
			finally { Lifecycle.suspended--; }
			Lifecycle.HierarchyActivationChanged(root);
			return root;
		}

		static GameObject CopyStructure(GameObject original, Dictionary<Object, Object> map, List<Component> originals)
		{
			GameObject copy = new GameObject(original.name);
			copy.activeSelfValue = original.activeSelfValue;
			copy.layer = original.layer;
			copy.tag = original.tag;
			copy.hideFlags = original.hideFlags;
			map[original] = copy;
			foreach (Component from in original.components)
			{
				if (from.isDestroyed) continue;
				Component to = Lifecycle.AddComponent(copy, from.GetType(), false);
				if (to == null) continue;
				if (from is Transform fromTransform)
				{
					Transform toTransform = (Transform)to;
					toTransform.CopyPoseFrom(fromTransform);
					if (from is RectTransform fromRect) ((RectTransform)to).CopyRectFrom(fromRect);
				}
				if (from is Behaviour fromBehaviour) ((Behaviour)to).enabledRaw = fromBehaviour.enabledRaw;
				map[from] = to;
				originals.Add(from);
			}
			foreach (Transform child in original.transformComponent.children)
			{
				if (child.isDestroyed) continue;
				GameObject childCopy = CopyStructure(child.owner, map, originals);
				childCopy.transformComponent.parentTransform = copy.transformComponent;
				copy.transformComponent.children.Add(childCopy.transformComponent);
			}
			return copy;
		}
	}
}
