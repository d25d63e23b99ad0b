// Stand-in for the Unity engine: particle systems (playing state, emission switch; nothing is drawn).
using System;

namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public struct EmissionModule
		{
			readonly ParticleSystem system;

			internal EmissionModule(ParticleSystem system) { this.system = system; }

			public bool enabled
			{
				get { return system.emissionEnabled; }
				set { system.emissionEnabled = value; }
			}
		}

		[SerializeField]
		bool emissionEnabled = true;

		[NonSerialized] bool playing;
		[NonSerialized] bool paused;

		public EmissionModule emission { get { return new EmissionModule(this); } }

		public bool isPlaying { get { return playing && !paused; } }

		public void Play() { Play(true); }

		public void Play(bool withChildren)
		{
			foreach (ParticleSystem system in Systems(withChildren))
			{
				system.playing = true;
				system.paused = false;
			}
		}

		public void Stop() { Stop(true); }

		public void Stop(bool withChildren)
		{
			foreach (ParticleSystem system in Systems(withChildren))
			{
				system.playing = false;
				system.paused = false;
			}
		}

		public void Pause() { Pause(true); }

		public void Pause(bool withChildren)
		{
			foreach (ParticleSystem system in Systems(withChildren))
				if (system.playing) system.paused = true;
		}

		public void Clear() { Clear(true); }

		/// <summary>
		/// Empty in this stub; Unity's Clear removes the live particles.
		/// </summary>
		public void Clear(bool withChildren)
		{
		}

		/// <summary>
		/// Empty in this stub; Unity's Emit spawns count particles at once.
		/// </summary>
		public void Emit(int count)
		{
		}

		ParticleSystem[] Systems(bool withChildren)
		{
			return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
		}
	}
}
