// Replacement for the maker's framework (elbeRo): sends a named message (no arguments) to the behaviours of an object and its children.
using System.Reflection;
using UnityEngine;

namespace elbeRo.General
{
	public static class MessageUtility
	{
		/// <summary>Calls the parameterless method of that name, public or not, on every MonoBehaviour of the object and its children (inactive ones included).</summary>
		public static void Broadcast(GameObject target, string methodName)
		{
			if (!target) return;

			MonoBehaviour[] behaviours = target.GetComponentsInChildren<MonoBehaviour>(true);
			for (int i = 0; i < behaviours.Length; i++)
			{
				MonoBehaviour behaviour = behaviours[i];
				if (!behaviour) continue;

				for (System.Type type = behaviour.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
				{
					MethodInfo method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
					if (method != null)
					{
						method.Invoke(behaviour, null);
						break;
					}
				}
			}
		}
	}
}
