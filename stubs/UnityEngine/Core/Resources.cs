// Stand-in for the Unity engine: Resources, loading assets and prefabs from the JSON under <output>/Resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	public sealed class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		internal static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			return AsType(LoadAsset(Normalize(path), systemTypeInstance), systemTypeInstance);
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			List<T> result = new List<T>();
			string folder = Path.Combine(Root, Normalize(path));
			if (!Directory.Exists(folder)) return result.ToArray();
			List<string> files = new List<string>(Directory.GetFiles(folder, "*.json", SearchOption.AllDirectories));
			files.Sort(StringComparer.Ordinal);
			foreach (string file in files)
			{
				string relative = Path.GetRelativePath(Root, file).Replace('\\', '/');
				relative = relative.Substring(0, relative.Length - ".json".Length);
				if (AsType(LoadAsset(relative, typeof(T)), typeof(T)) is T asset) result.Add(asset);
			}
			return result.ToArray();
		}

		internal static void Clear()
		{
			cache.Clear();
			JsonAssets.Clear();
		}

		static string Normalize(string path)
		{
			path = path.Replace('\\', '/').Trim('/');
			// A trailing .json is dropped here; Unity takes the path without an extension and
			// finds nothing when one is given.
			return path.EndsWith(".json", StringComparison.OrdinalIgnoreCase) ? path.Substring(0, path.Length - 5) : path;
		}

		static Object AsType(Object asset, Type type)
		{
			if (asset == null) return null;
			if (type.IsInstanceOfType(asset)) return asset;
			if (asset is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
			if (asset is Component component && type == typeof(GameObject)) return component.gameObject;
			return null;
		}

		static Object LoadAsset(string path, Type requested)
		{
			if (cache.TryGetValue(path, out Object cached)) return cached;
			string file = Path.Combine(Root, path + ".json");
			if (!File.Exists(file)) return null;
			JToken json = JToken.Parse(File.ReadAllText(file));
			return JsonAssets.Create(json as JObject, path, requested, cache);
		}
	}

	// Reads the JSON data format: fields by name, "$type" for the concrete type, Resources paths for asset references,
	// {"$ref": "Child/Path"} for objects inside the same prefab, enums by name, prefabs with components and children.
	internal static class JsonAssets
	{
		sealed class Context
		{
			public GameObject root;
			public readonly List<Action> fixups = new List<Action>();
			public readonly List<Component> components = new List<Component>();
		}

		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		static readonly Dictionary<Type, Dictionary<string, MemberInfo>> members = new Dictionary<Type, Dictionary<string, MemberInfo>>();
		static readonly Dictionary<string, Object> blanks = new Dictionary<string, Object>();

		internal static void Clear() { blanks.Clear(); }

		internal static Object Create(JObject json, string path, Type requested, Dictionary<string, Object> cache)
		{
			if (json == null) return null;
			string fileName = path.Substring(path.LastIndexOf('/') + 1);
			Type type = json["$type"] != null ? FindType((string)json["$type"]) : null;
			// An asset whose "$type" names it (e.g. one with a "components" field of its own) is no prefab.
			bool prefab = type == typeof(GameObject) || (type == null && (json["components"] != null || json["children"] != null
				|| requested == typeof(GameObject) || typeof(Component).IsAssignableFrom(requested)));
			if (prefab)
			{
				Context context = new Context();
				Lifecycle.suspended++;
				try
				{
					GameObject root = Build(json, null, context, fileName);
					cache[path] = root;
					Finish(context);
					return root;
				}
				finally { Lifecycle.suspended--; }
			}
			if (type == null) type = requested;
			if (type == null || type.IsAbstract || type == typeof(Object) || !typeof(Object).IsAssignableFrom(type))
			{
				Debug.LogError("Resources: no concrete type for " + path);
				return null;
			}
			Object asset = (Object)Serializer.NewInstance(type);
			asset.name = fileName;
			cache[path] = asset;
			Context assetContext = new Context();
			FillAsset(asset, json, assetContext);
			Finish(assetContext);
			return asset;
		}

		static void FillAsset(Object asset, JObject json, Context context)
		{
			Fill(asset, json, context, null);
			Serializer.ApplyDefaults(asset, null, 0);
			if (asset is ScriptableObject) Serializer.Awaken(asset);
		}

		static void Finish(Context context)
		{
			foreach (Action fixup in context.fixups) fixup();
			foreach (Component component in context.components) Serializer.ApplyDefaults(component, component.gameObject, 0);
		}

		static GameObject Build(JObject json, Transform parent, Context context, string defaultName)
		{
			GameObject go = new GameObject((string)json["name"] ?? defaultName, true);
			if (context.root == null) context.root = go;
			Transform t = go.transformComponent;
			if (parent != null)
			{
				t.parentTransform = parent;
				parent.children.Add(t);
			}
			if (json["active"] != null) go.activeSelfValue = (bool)json["active"];
			if (json["layer"] != null) go.layer = (int)json["layer"];
			if (json["tag"] != null) go.tag = (string)json["tag"];
			if (json["position"] != null) t.localPosition = (Vector3)Read(json["position"], typeof(Vector3), context, null, null);
			if (json["rotation"] != null) t.localRotation = (Quaternion)Read(json["rotation"], typeof(Quaternion), context, null, null);
			if (json["scale"] != null) t.localScale = (Vector3)Read(json["scale"], typeof(Vector3), context, null, null);
			if (json["components"] is JArray components)
			{
				foreach (JToken entry in components)
				{
					JObject componentJson = entry as JObject;
					Type type = componentJson != null && componentJson["$type"] != null ? FindType((string)componentJson["$type"]) : null;
					if (type == null)
					{
						Debug.LogError("Resources: a component without a known $type in " + go.name);
						continue;
					}
					Component component = Lifecycle.AddComponent(go, type, false);
					if (component == null) continue;
					Fill(component, componentJson, context, go);
					if (!(component is Transform)) context.components.Add(component);
				}
			}
			if (json["children"] is JArray children)
			{
				foreach (JToken child in children)
					if (child is JObject childJson) Build(childJson, go.transformComponent, context, "GameObject");
			}
			return go;
		}

		internal static Type FindType(string name)
		{
			if (types.TryGetValue(name, out Type found)) return found;
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				found = assembly.GetType(name);
				if (found != null) break;
			}
			if (found == null) found = Type.GetType(name + ", Assembly-CSharp");
			if (found == null) Debug.LogError("Resources: unknown type " + name);
			return types[name] = found;
		}

		// Serialized fields by their names and former names; engine types also take their public settable properties.
		static MemberInfo FindMember(Type type, string key)
		{
			if (!members.TryGetValue(type, out Dictionary<string, MemberInfo> byName))
			{
				byName = new Dictionary<string, MemberInfo>();
				foreach (PropertyInfo p in type.GetProperties(BindingFlags.Instance | BindingFlags.Public))
				{
					if (Serializer.IsEngineType(p.DeclaringType) && p.CanWrite && p.GetIndexParameters().Length == 0 && p.SetMethod.IsPublic)
						byName[p.Name] = p;
				}
				foreach (FieldInfo f in Serializer.StateFields(type))
				{
					// Fields come derived class first: a field a subclass declares again under a base field's name is the subclass's.
					foreach (string former in Serializer.FormerNames(f)) if (!byName.ContainsKey(former) || byName[former] is PropertyInfo) byName[former] = f;
					if (!byName.ContainsKey(f.Name) || byName[f.Name] is PropertyInfo) byName[f.Name] = f;
				}
				members[type] = byName;
			}
			return byName.TryGetValue(key, out MemberInfo member) ? member : null;
		}

		static void Fill(object target, JObject json, Context context, GameObject owner)
		{
			Type type = target.GetType();
			foreach (JProperty property in json.Properties())
			{
				if (property.Name.StartsWith("$", StringComparison.Ordinal)) continue;
				if (target is Behaviour behaviour && property.Name == "enabled")
				{
					behaviour.enabledRaw = (bool)property.Value;
					continue;
				}
				MemberInfo member = FindMember(type, property.Name);
				if (member == null)
				{
					Debug.LogWarning("Resources: " + type.FullName + " has no serialized field " + property.Name);
					continue;
				}
				Action<object> set;
				Type memberType;
				if (member is FieldInfo field)
				{
					memberType = field.FieldType;
					set = value => field.SetValue(target, value);
				}
				else
				{
					PropertyInfo prop = (PropertyInfo)member;
					memberType = prop.PropertyType;
					set = value => prop.SetValue(target, value);
				}
				object read = Read(property.Value, memberType, context, owner, set);
				if (read != Serializer.Skip) set(read);
			}
		}

		static object Read(JToken token, Type type, Context context, GameObject owner, Action<object> later)
		{
			if (token == null || token.Type == JTokenType.Null) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (typeof(Object).IsAssignableFrom(type)) return ReadObject(token, type, context, owner, later);
			if (type.IsEnum)
			{
				if (token.Type == JTokenType.String) return Enum.Parse(type, (string)token, true);
				return Enum.ToObject(type, (long)token);
			}
			if (type == typeof(string)) return (string)token;
			if (type.IsPrimitive || type == typeof(decimal)) return token.ToObject(type);
			if (token is JArray array && (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))))
			{
				Type elementType = Serializer.ElementType(type);
				if (type.IsArray)
				{
					Array result = Array.CreateInstance(elementType, array.Count);
					for (int i = 0; i < array.Count; i++)
					{
						int index = i;
						object element = Read(array[i], elementType, context, owner, v => result.SetValue(v, index));
						if (element != Serializer.Skip) result.SetValue(element, i);
					}
					return result;
				}
				IList list = (IList)Activator.CreateInstance(type);
				for (int i = 0; i < array.Count; i++)
				{
					int index = i;
					object element = Read(array[i], elementType, context, owner, v => list[index] = v);
					list.Add(element == Serializer.Skip ? null : element);
				}
				return list;
			}
			if (token is JObject json)
			{
				Type actual = json["$type"] != null ? FindType((string)json["$type"]) : type;
				if (actual == null || actual.IsAbstract || actual.IsInterface) return Serializer.Skip;
				if (actual == typeof(Quaternion) && json["w"] == null)
					return Quaternion.Euler((float)(json["x"] ?? 0f), (float)(json["y"] ?? 0f), (float)(json["z"] ?? 0f));
				object instance = Serializer.NewInstance(actual);
				Fill(instance, json, context, owner);
				return instance;
			}
			MethodInfo implicitOperator = FindImplicit(type, token.Type == JTokenType.Integer ? typeof(int) : typeof(float));
			if (implicitOperator != null) return implicitOperator.Invoke(null, new object[] { token.ToObject(implicitOperator.GetParameters()[0].ParameterType) });
			try { return token.ToObject(type); }
			catch (Exception)
			{
				Debug.LogWarning("Resources: cannot read " + token + " as " + type.Name);
				return Serializer.Skip;
			}
		}

		static MethodInfo FindImplicit(Type type, Type from)
		{
			foreach (MethodInfo m in type.GetMethods(BindingFlags.Public | BindingFlags.Static))
				if (m.Name == "op_Implicit" && m.ReturnType == type && m.GetParameters()[0].ParameterType == from) return m;
			return null;
		}

		static object ReadObject(JToken token, Type type, Context context, GameObject owner, Action<object> later)
		{
			if (token.Type == JTokenType.String)
			{
				string path = (string)token;
				if (path.Length == 0) return null;
				Object asset = Resources.Load(path, type);
				if (asset != null) return asset;
				// Art is not in the data: a blank one stands for it, one per path.
				if (Placeholders.Applies(type) && !Placeholders.IsHierarchyType(type))
				{
					string key = type.FullName + ":" + path;
					if (!blanks.TryGetValue(key, out asset) || asset == null)
						blanks[key] = asset = Placeholders.Create(type, null, path.Substring(path.LastIndexOf('/') + 1));
					return asset;
				}
				Debug.LogWarning("Resources: missing " + type.Name + " at " + path);
				return null;
			}
			JObject json = token as JObject;
			if (json == null) return Serializer.Skip;
			if (json["$ref"] != null)
			{
				string path = (string)json["$ref"];
				context.fixups.Add(() => later(FindInPrefab(context.root, path, type)));
				return Serializer.Skip;
			}
			// An inline sub-asset.
			Type actual = json["$type"] != null ? FindType((string)json["$type"]) : type;
			if (actual == null || actual.IsAbstract || Placeholders.IsHierarchyType(actual)) return Serializer.Skip;
			Object subAsset = (Object)Serializer.NewInstance(actual);
			subAsset.name = actual.Name;
			FillAsset(subAsset, json, context);
			return subAsset;
		}

		static Object FindInPrefab(GameObject root, string path, Type type)
		{
			if (root == null) return null;
			Transform found = path.Length == 0 || path == "." ? root.transformComponent : root.transformComponent.Find(path);
			if (found == null)
			{
				Debug.LogWarning("Resources: no object at " + path + " in " + root.name);
				return null;
			}
			if (type == typeof(GameObject)) return found.owner;
			return found.owner.GetComponent(type);
		}
	}
}
