// Replacement for the maker's framework (elbeRo): finding a component in the scene, inactive objects under active roots included.
using UnityEngine;

namespace elbeRo.General
{
	public static class SceneSearch
	{
		/// <summary>An active T if there is one, else the first T (even inactive) under an active root object.</summary>
		public static T FindIncludingInactive<T>() where T : Component
		{
			T found = Object.FindObjectOfType<T>();
			if (found) return found;

			GameObject[] objects = Object.FindObjectsOfType<GameObject>();
			for (int i = 0; i < objects.Length; i++)
			{
				if (objects[i].transform.parent) continue;
				found = objects[i].GetComponentInChildren<T>(true);
				if (found) return found;
			}
			return null;
		}
	}
}
