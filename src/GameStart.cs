using System;
using elbeRo.Database;
using elbeRo.Debugging.Console;
using elbeRo.Input;
using elbeRo.UI.Window;
using HorseHotel.Debugging;
using HorseHotel.Platform;
using HorseHotel.Platform.Ads;
using HorseHotel.Platform.IAP;
using HorseHotel.Platform.Localization;
using HorseHotel.Platform.PushNotifications;
using HorseHotel.Platform.Social.Achievements;
using UnityEngine;
using UnityEngine.EventSystems;

namespace HorseHotel
{
	/// <summary>
	/// The first scene's only script: creates the game's objects from the prefabs in Resources and
	/// sets them going. The menus wake when they are first activated, the rest once everything
	/// exists, as in a loaded scene.
	/// </summary>
	[AddComponentMenu("HorseHotel/Game Start")]
	public sealed class GameStart : MonoBehaviour
	{
		#region Unity Methods
		private void Awake()
		{
			// Database registry
			RuntimeDatabaseManager.Initialize();

			GameObject eventSystem = new GameObject("EventSystem");
			eventSystem.AddComponent<EventSystem>();
			eventSystem.AddComponent<AdvancedInputModule>();

			// Menus and dialogs; the MenuManager stays inactive until the platform singletons exist.
			GameObject menuManager = Create("UI/MenuManager", null);
			menuManager.SetActive(false);

			foreach (GameObject window in Resources.LoadAll<GameObject>("UI/Menus"))
			{
				Create(window, menuManager.transform);
			}

			foreach (GameObject window in Resources.LoadAll<GameObject>("UI/Dialogs"))
			{
				Create(window, menuManager.transform);
			}

			// Main camera
			Create("Camera/MainCamera", null);

			// World
			foreach (GameObject prefab in Resources.LoadAll<GameObject>("World"))
			{
				Create(prefab, null);
			}

			// Platform singletons
			foreach (Type type in new Type[] { typeof(IAPManager), typeof(AchievementsManager), typeof(IronSourceManager), typeof(Tracking), typeof(LanguageDetection), typeof(QualityDetection), typeof(PushNotificationManager) })
			{
				new GameObject(type.Name).AddComponent(type);
			}

			menuManager.SetActive(true);

			RuntimeGameSettings.Initialize();
			new GameObject("DeveloperConsole").AddComponent<DeveloperConsole>();

			MenuManager.Instance.ActivateMenu("MainMenu");
		}
		#endregion

		#region Methods
		private static GameObject Create(string path, Transform parent)
		{
			return Create(Resources.Load<GameObject>(path), parent);
		}

		/// <summary>
		/// A copy of the prefab under the prefab's own name, which is the name the code asks for.
		/// </summary>
		private static GameObject Create(GameObject prefab, Transform parent)
		{
			GameObject instance = Instantiate(prefab, parent);
			instance.name = prefab.name;

			return instance;
		}
		#endregion
	}
}
