/*
 * Singleton that runs tutorials, each on its own child GameObject with a TutorialRuntimeBehaviour
 * kept in a list. Starting a tutorial adds a behaviour, loads or creates its record from the local
 * player, raises OnTutorialStarted and disables the list's first earlier entry. Stopping removes
 * the behaviour, raises OnTutorialStopped, destroys its object and re-enables the new first entry.
 * Initialize starts the database's main tutorial when nothing is running.
 */
namespace HorseHotel.GameLogic.Tutorial
{
	using HorseHotel.GameLogic.Player;
	using elbeRo.Database;
	using elbeRo.Singleton;
	using elbeRo.StateMachine.Parameters;
	using elbeRo.UI.Window;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using UnityEngine;

	[AddComponentMenu("")]
	public sealed class TutorialRuntimeManager : AutoCreatedMonoBehaviourSingleton<TutorialRuntimeManager>
	{
		public static event Action<TutorialRuntime> OnTutorialStarted;
		public static event Action<TutorialRuntime> OnTutorialStopped;

		/// <summary>
		/// The last entry of the list, which is the tutorial started most recently; null when the
		/// list is empty.
		/// </summary>
		public static TutorialRuntime Current
		{
			get
			{
				TutorialRuntimeBehaviour tutorialRuntime = Instance.tutorialRuntimeBehaviours.LastOrDefault();
				return tutorialRuntime != null ? tutorialRuntime.Runtime : null;
			}
		}

		private List<TutorialRuntimeBehaviour> tutorialRuntimeBehaviours = new List<TutorialRuntimeBehaviour>();

		/// <summary>
		/// Linear search by tutorial Id; returns the first behaviour whose runtime runs a tutorial
		/// with the same Id.
		/// </summary>
		private static bool TryGetTutorialRuntimeBehaviour(TutorialStateMachineController tutorial, out TutorialRuntimeBehaviour tutorialRuntime)
		{
			tutorialRuntime = null;
			for (int i = 0; i < Instance.tutorialRuntimeBehaviours.Count; ++i)
			{
				TutorialRuntimeBehaviour tutorialRuntimeBehaviour = Instance.tutorialRuntimeBehaviours[i];
				if (tutorialRuntimeBehaviour.Runtime.Tutorial.Id == tutorial.Id)
				{
					tutorialRuntime = tutorialRuntimeBehaviour;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Matches by runtime reference, not by Id.
		/// </summary>
		private static bool TryGetTutorialRuntimeBehaviour(TutorialRuntime tutorialRuntime, out TutorialRuntimeBehaviour behaviour)
		{
			behaviour = null;
			for (int i = 0; i < Instance.tutorialRuntimeBehaviours.Count; ++i)
			{
				TutorialRuntimeBehaviour tutorialRuntimeBehaviour = Instance.tutorialRuntimeBehaviours[i];
				if (tutorialRuntimeBehaviour.Runtime == tutorialRuntime)
				{
					behaviour = tutorialRuntimeBehaviour;
					return true;
				}
			}
			return false;
		}

		public static bool TryGetTutorialRuntime(TutorialStateMachineController tutorial, out TutorialRuntime tutorialRuntime)
		{
			tutorialRuntime = null;
			TutorialRuntimeBehaviour tutorialRuntimeBehaviour;
			if (TryGetTutorialRuntimeBehaviour(tutorial, out tutorialRuntimeBehaviour) && tutorialRuntimeBehaviour != null)
			{
				tutorialRuntime = tutorialRuntimeBehaviour.Runtime;
				return tutorialRuntime != null;
			}
			return false;
		}

		public static TutorialRuntime StartTutorial(TutorialStateMachineController tutorial)
		{
			TutorialRuntime runtime = null;
			if (tutorial != null)
			{
				
				// A tutorial that is already running is not started twice; its existing runtime is
				// returned and no event is raised.
				if (!TryGetTutorialRuntime(tutorial, out runtime))
				{
					GameObject tutorialRuntimeObject = new GameObject(tutorial.name);
					tutorialRuntimeObject.transform.parent = Instance.cachedTransform;
					TutorialRuntimeBehaviour tutorialRuntimeBehaviour = tutorialRuntimeObject.AddComponent<TutorialRuntimeBehaviour>();
					// Captured before the add, so the new behaviour is never the one disabled
					// below; with an empty list nothing is disabled.
					TutorialRuntimeBehaviour previousTutorialRuntime = Instance.tutorialRuntimeBehaviours.FirstOrDefault();

					Instance.tutorialRuntimeBehaviours.Add(tutorialRuntimeBehaviour);

					// Create a record for the new tutorial and start it.
					var playerRecord = LocalPlayer.Instance.Record;
					var record = playerRecord.Tutorials.LoadOrCreateRecord(tutorial);
					// Initialize starts the runtime at once, so it resumes from the record's saved
					// state before OnTutorialStarted is raised.
					runtime = tutorialRuntimeBehaviour.Initialize(tutorial, record);

					if (OnTutorialStarted != null)
					{
						OnTutorialStarted(tutorialRuntimeBehaviour.Runtime);
					}

					if (previousTutorialRuntime)
					{
						previousTutorialRuntime.enabled = false;
					}
				}
			}
			else
			{
				Debug.LogError("The specified tutorial is null.", Instance);
			}
			return runtime;
		}


		public static void StopAllTutorials()
		{
			// Walks the list backwards and destroys each object, and the behaviour's OnDestroy
			// disposes its runtime. No OnTutorialStopped event is raised here.
			int i = Instance.tutorialRuntimeBehaviours.Count;
			while (--i >= 0)
			{
				TutorialRuntimeBehaviour tutorialRuntime = Instance.tutorialRuntimeBehaviours[i];
				Destroy(tutorialRuntime.cachedGameObject);
			}

			Instance.tutorialRuntimeBehaviours.Clear();
		}

		public static bool StopTutorial(TutorialStateMachineController tutorial)
		{
			TutorialRuntimeBehaviour tutorialRuntime = null;
			if (tutorial != null)
			{
				// For example, with tutorials A and then B running, stopping B removes it, raises
				// the event and re-enables A, which is now the first entry.
				if (TryGetTutorialRuntimeBehaviour(tutorial, out tutorialRuntime))
				{
					StopTutorial(tutorialRuntime);
					return true;
				}
				else
				{
					Debug.LogError("The specified tutorial asset has no runtime behaviour.", Instance);
				}
			}
			else
			{
				Debug.LogError("The specified tutorial asset is null.", Instance);
			}
			return false;
		}

		private static void StopTutorial(TutorialRuntimeBehaviour tutorialRuntime)
		{
			// Disabled first so its Update no longer ticks the runtime before the object is
			// actually destroyed.
			tutorialRuntime.enabled = false;
			// Removed before the event, so handlers can no longer find this tutorial through
			// Current or TryGetTutorialRuntime.
			Instance.tutorialRuntimeBehaviours.Remove(tutorialRuntime);

			if (OnTutorialStopped != null)
			{
				OnTutorialStopped(tutorialRuntime.Runtime);
			}

			if (tutorialRuntime)
			{
				Destroy(tutorialRuntime.cachedGameObject);
			}

			// Re-enables whichever entry is now first, which is the one StartTutorial disables
			// when another tutorial starts.
			TutorialRuntimeBehaviour previousTutorialRuntime = Instance.tutorialRuntimeBehaviours.FirstOrDefault();
			if (previousTutorialRuntime)
			{
				previousTutorialRuntime.enabled = true;
			}
		}

		public static bool StopTutorial(TutorialRuntime tutorialRuntime = null)
		{
			// With no argument, the most recently started tutorial is stopped. With none running,
			// Current is null, so the lookup below fails and logs an error.
			if (!tutorialRuntime)
			{
				tutorialRuntime = Current;
			}

			TutorialRuntimeBehaviour tutorialRuntimeBehaviour;
			if (TryGetTutorialRuntimeBehaviour(tutorialRuntime, out tutorialRuntimeBehaviour))
			{
				StopTutorial(tutorialRuntimeBehaviour);
				return true;
			}
			else
			{
				Debug.LogError("The specified tutorial runtime has no behaviour.", Instance);
			}
			return false;
		}

		public static void Initialize(Player.IPlayer player)
		{
			// Runs only when no tutorial is active, so calling it again while one runs does
			// nothing.
			if(TutorialRuntimeManager.Current == null)
			{
				TutorialStateMachineController tutorial = null;
				AbstractGenericObjectDatabase<TutorialStateMachineController> database;

				// If the database is not a TutorialDatabase, or it has no main tutorial, nothing
				// starts.
				if (RuntimeDatabaseManager.TryGetDatabase<TutorialStateMachineController>(out database) && (database as TutorialDatabase))
				{
					tutorial = (database as TutorialDatabase).MainTutorial;
				}

				if (tutorial)
				{
					TutorialRuntime runtime = TutorialRuntimeManager.StartTutorial(tutorial);
					var parameterMapping = MenuManager.Instance.cachedGameObject.GetComponent<TutorialParameterMapping>();
					// The runtime just started here; a tutorial that exits at once is no longer Current.
					runtime.Tutorial.SynchronizeParameters(parameterMapping.ParameterList);
				}

			}
		}

	}
}
