/*
 * Keeps a stack of running minigames, each hosted by a MinigameRuntimeBehaviour on its own child
 * GameObject of the singleton. The newest entry, the last in the list, is the active one and is
 * what Current returns. Starting a minigame pushes a new behaviour and disables the one that was
 * newest before it. Stopping one removes it, raises OnMinigameStopped, destroys its object and
 * re-enables whichever behaviour is newest afterwards. Runtimes are looked up either by the
 * settings Id or by MinigameRuntime reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HorseHotel.GameLogic.Minigames.StateMachine;
using elbeRo.Singleton;
using UnityEngine;

namespace HorseHotel.GameLogic.Minigames
{
	[AddComponentMenu("")]
	public sealed class MinigameRuntimeManager : AutoCreatedMonoBehaviourSingleton<MinigameRuntimeManager>
	{
		/// <summary>
		/// Raised after the new runtime is initialised and added to the list, so Current already
		/// returns it inside handlers.
		/// </summary>
		public static event Action<MinigameRuntime> OnMinigameStarted;
		/// <summary>
		/// Raised after the runtime has been disabled and removed from the list, so Current inside
		/// handlers already returns the next newest runtime.
		/// </summary>
		public static event Action<MinigameRuntime> OnMinigameStopped;

		public static MinigameRuntime Current
		{
			get
			{
				// An empty list gives null, so Current is null when no minigame is running.
				var minigameRuntime = Instance.minigameRuntimes.LastOrDefault();
				return minigameRuntime != null ? minigameRuntime.Runtime : null;
			}
		}

		/// <summary>
		/// Ordered oldest to newest, and the order decides which runtime is current and which one
		/// is re-enabled on stop.
		/// </summary>
		private List<MinigameRuntimeBehaviour> minigameRuntimes = new List<MinigameRuntimeBehaviour>();

		/// <summary>
		/// Matches on the Id of each runtime's settings instance rather than on the asset
		/// reference, and returns the first match in start order.
		/// </summary>
		private static bool TryGetMinigameRuntimeBehaviour(MinigameSettings minigame, out MinigameRuntimeBehaviour minigameRuntime)
		{
			minigameRuntime = null;

			var runtimes = Instance.minigameRuntimes;
			for (int i = 0, count = runtimes.Count; i < count; ++i)
			{
				var runtime = runtimes[i];

				if (runtime.Runtime.MinigameSettingsInstance.Id == minigame.Id)
				{
					minigameRuntime = runtime;
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Matches by reference on the MinigameRuntime itself, for callers that hold the runtime
		/// and not its settings.
		/// </summary>
		private static bool TryGetMinigameRuntimeBehaviour(MinigameRuntime minigameRuntime, out MinigameRuntimeBehaviour behaviour)
		{
			behaviour = null;

			var runtimes = Instance.minigameRuntimes;
			for (int i = 0, count = runtimes.Count; i < count; ++i)
			{
				var runtime = runtimes[i];

				if (runtime.Runtime == minigameRuntime)
				{
					behaviour = runtime;
					return true;
				}
			}

			return false;
		}

		public static bool TryGetMinigameRuntime(MinigameSettings minigame, out MinigameRuntime minigameRuntime)
		{
			minigameRuntime = null;

			MinigameRuntimeBehaviour minigameRuntimeComponent;
			if (TryGetMinigameRuntimeBehaviour(minigame, out minigameRuntimeComponent) && minigameRuntimeComponent != null)
			{
				minigameRuntime = minigameRuntimeComponent.Runtime;
				return minigameRuntime != null;
			}

			return false;
		}

		/// <summary>
		/// Returns the existing runtime, with no events and no enabling changes, when a runtime
		/// with the same settings Id is already in the list, so starting the same minigame twice is
		/// a no-op. A null minigame logs an error and returns null.
		/// </summary>
		public static MinigameRuntime StartMinigame(MinigameSettings minigame, IMinigameTarget target)
		{
			MinigameRuntime minigameRuntime = null;

			if (minigame != null)
			{
				if (!TryGetMinigameRuntime(minigame, out minigameRuntime))
				{
					var gameObject = new GameObject(minigame.name);
					gameObject.transform.parent = Instance.cachedTransform;

					var runtime = gameObject.AddComponent<MinigameRuntimeBehaviour>();
					// Read before Add, so this is the newest running minigame and never the one
					// being created.
					var currentMinigame = Instance.minigameRuntimes.LastOrDefault();
					// Added before Initialize, so the list and Current already hold the new
					// runtime while it initialises.
					Instance.minigameRuntimes.Add(runtime);
					runtime.Initialize(minigame, target);
					minigameRuntime = runtime.Runtime;

					if (OnMinigameStarted != null)
					{
						OnMinigameStarted(runtime.Runtime);
					}

					// Disabled only after the start event, leaving just the newest runtime
					// enabled.
					if (currentMinigame)
					{
						currentMinigame.enabled = false;
					}
				}
			}
			else
			{
				Debug.LogError("The specified minigame is null.", Instance);
			}

			return minigameRuntime;
		}

		/// <summary>
		/// Destroys from the newest to the oldest, then clears the list. It raises no
		/// OnMinigameStopped events and re-enables nothing.
		/// </summary>
		public static void StopAllMinigames()
		{
			var runtimes = Instance.minigameRuntimes;

			for (int i = runtimes.Count; --i >= 0;)
			{
				var runtime = runtimes[i];
				Destroy(runtime.cachedGameObject);
			}

			runtimes.Clear();
		}

		/// <summary>
		/// Returns false and logs an error when the asset is null or no running runtime has its Id.
		/// </summary>
		public static bool StopMinigame(MinigameSettings minigame)
		{
			if (minigame != null)
			{
				MinigameRuntimeBehaviour minigameRuntime;
				if (TryGetMinigameRuntimeBehaviour(minigame, out minigameRuntime))
				{
					StopMinigame(minigameRuntime);
					return true;
				}

				Debug.LogError("The specified minigame asset has no runtime behaviour.", Instance);
			}
			else
			{
				Debug.LogError("The specified minigame asset is null.", Instance);
			}

			return false;
		}

		/// <summary>
		/// The order of steps is what Current relies on: disable, remove, notify, destroy, then
		/// resume the new top of the stack.
		/// </summary>
		private static void StopMinigame(MinigameRuntimeBehaviour minigameRuntime)
		{
			minigameRuntime.enabled = false;
			Instance.minigameRuntimes.Remove(minigameRuntime);

			if (OnMinigameStopped != null)
			{
				OnMinigameStopped(minigameRuntime.Runtime);
			}

			// Unity's null check skips an object that has already been destroyed.
			if (minigameRuntime)
			{
				Destroy(minigameRuntime.cachedGameObject);
			}

			// Resumes the newest remaining runtime, the one Current now returns.
			var currentMinigame = Instance.minigameRuntimes.LastOrDefault();
			if (currentMinigame)
			{
				currentMinigame.enabled = true;
			}
		}

		/// <summary>
		/// Returns false and logs an error when the runtime is not in the list, for example after
		/// it has already been stopped.
		/// </summary>
		public static bool StopMinigame(MinigameRuntime minigameRuntime)
		{
			MinigameRuntimeBehaviour behaviour;
			if (TryGetMinigameRuntimeBehaviour(minigameRuntime, out behaviour))
			{
				StopMinigame(behaviour);
				return true;
			}
			else
			{
				Debug.LogError("The specified minigame runtime has no behaviour.", Instance);
			}

			return false;
		}
	}
}
