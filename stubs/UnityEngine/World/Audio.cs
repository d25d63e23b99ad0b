// Stand-in for the Unity engine: audio sources and clips (playback time advances with the frames; nothing is heard).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		// Seconds; the data may give it, a blank clip lasts 0.
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;

		[NonSerialized] bool playing;
		[NonSerialized] bool paused;
		[NonSerialized] float playTime;

		// One-shot clips still sounding: seconds left of each.
		readonly List<float> oneShotsLeft = new List<float>();

		static readonly List<AudioSource> ticking = new List<AudioSource>();

		static AudioSource()
		{
			EngineLoop.BeforeUpdate += Tick;
			EngineLoop.Resetting += () => ticking.Clear();
		}

		public bool isPlaying { get { return (playing && !paused) || oneShotsLeft.Count > 0; } }

		public float time
		{
			get { return playTime; }
			set { playTime = value; }
		}

		public void Play()
		{
			if (!clip) return;
			playing = true;
			paused = false;
			playTime = 0f;
			StartTicking();
		}

		public void Stop()
		{
			playing = false;
			paused = false;
			playTime = 0f;
			oneShotsLeft.Clear();
		}

		public void Pause()
		{
			if (playing) paused = true;
		}

		public void UnPause()
		{
			paused = false;
		}

		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

		/// <summary>
		/// volumeScale is ignored in this stub, unlike Unity, where it scales the one-shot's
		/// volume; only the clip's length is kept.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (!clip) return;
			oneShotsLeft.Add(clip.length);
			StartTicking();
		}

		void StartTicking()
		{
			if (!ticking.Contains(this)) ticking.Add(this);
		}

		static void Tick(float deltaTime)
		{
			ticking.RemoveAll(source => source == null);
			foreach (AudioSource source in ticking.ToArray())
			{
				if (!source.enabled || !source.gameObject.activeInHierarchy) continue;
				// Pitch counts by its size only here, so a negative pitch still runs time forward,
				// unlike Unity, which plays the clip backwards.
				float step = deltaTime * Mathf.Abs(source.pitch);
				if (source.playing && !source.paused)
				{
					float length = source.clip ? source.clip.length : 0f;
					source.playTime += step;
					if (source.playTime >= length)
					{
						if (source.loop) source.playTime = length > 0f ? source.playTime % length : 0f;
						else
						{
							source.playing = false;
							source.playTime = 0f;
						}
					}
				}
				for (int i = source.oneShotsLeft.Count - 1; i >= 0; i--)
				{
					source.oneShotsLeft[i] -= step;
					if (source.oneShotsLeft[i] <= 0f) source.oneShotsLeft.RemoveAt(i);
				}
			}
		}
	}
}
