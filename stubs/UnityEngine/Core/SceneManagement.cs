// Stand-in for the Unity engine: scene management (one scene; loading a scene only reports it).
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public struct Scene
	{
		internal string sceneName;
		public string name { get { return sceneName ?? ""; } }
	}

	public class SceneManager
	{
		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			Debug.Log("LoadScene: " + sceneName + " (" + mode + ")");
		}
	}
}
