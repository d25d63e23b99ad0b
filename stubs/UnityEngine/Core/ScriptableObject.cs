// Stand-in for the Unity engine: ScriptableObject (data assets).
using System;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject asset = (ScriptableObject)Activator.CreateInstance(type, true);
			Serializer.ApplyDefaults(asset, null, 0);
			Serializer.Awaken(asset);
			return asset;
		}
	}
}
