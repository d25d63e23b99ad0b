/*
 * Hosts a minigame runtime on a GameObject: Initialize creates and starts it, Unity's Update
 * drives it each frame, and destroying the object disposes it unless the application is shutting
 * down.
 */
using elbeRo.General;
using UnityEngine;

namespace HorseHotel.GameLogic.Minigames.StateMachine
{
	[AddComponentMenu("")]
	public sealed class MinigameRuntimeBehaviour : CachedMonoBehaviour
	{
		private MinigameRuntime runtime;

		public MinigameRuntime Runtime
		{
			get
			{
				return this.runtime;
			}
		}

		public MinigameRuntime Initialize(MinigameSettings minigame, IMinigameTarget target)
		{
			this.runtime = new MinigameRuntime(minigame, target);
			this.runtime.Start(null);
			return this.runtime;
		}

		private void Update()
		{
			if (this.runtime != null)
			{
				this.runtime.Update();
			}
		}

		private void OnDestroy()
		{
			if (!IsApplicationShuttingDown)
			{
				if (this.runtime != null)
				{
					this.runtime.Dispose();
				}
			}
		}
	}
}
