// Replacement for the maker's framework (elbeRo): sound assets, the audio manager with volume categories, and playing sounds.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using elbeRo.Platform;
using UnityEngine;

namespace elbeRo.Audio
{
	/// <summary>
	/// A sound: one of its clips, picked at random, played at its volume times its category's volume.
	/// Data: {"$type": "elbeRo.Audio.AudioObject", "clips": ["Audio/..."], "volume": 1, "pitch": 1, "loop": false, "category": "SFX"}.
	/// A field nothing sets gets a blank AudioObject (no clips: plays nothing).
	/// </summary>
	public class AudioObject : ScriptableObject
	{
		public AudioClip[] clips = new AudioClip[0];
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public string category = AudioManager.sfxCategoryId;

		// Runs when the stubs assembly loads, before any data is read.
#pragma warning disable CA2255
		[ModuleInitializer]
#pragma warning restore CA2255
		internal static void RegisterPlaceholder()
		{
			Placeholders.Register(typeof(AudioObject));
		}
	}

	/// <summary>
	/// Plays AudioObjects on their own objects (under the given parent, else under a root "AudioManager" object).
	/// Category volumes (0..1) are kept in PlayerPrefs under "AudioManager.Volume.&lt;category&gt;" and apply to sounds playing.
	/// </summary>
	public static class AudioManager
	{
		public static readonly string musicCategoryId = "Music";
		public static readonly string sfxCategoryId = "SFX";

		private const string VolumeKeyPrefix = "AudioManager.Volume.";

		private static readonly List<AudioObjectComponent> playing = new List<AudioObjectComponent>();
		private static Transform root;

		static AudioManager()
		{
			EngineLoop.Resetting += () =>
			{
				playing.Clear();
				root = null;
			};
		}

		public static float GetVolume(string categoryId)
		{
			return PlayerPrefsManager.GetFloat(VolumeKeyPrefix + categoryId, 1f);
		}

		public static void SetVolume(string categoryId, float volume)
		{
			PlayerPrefsManager.SetFloat(VolumeKeyPrefix + categoryId, Mathf.Clamp01(volume));
			for (int i = playing.Count - 1; i >= 0; i--)
			{
				if (!playing[i]) playing.RemoveAt(i);
				else if (playing[i].AudioObject.category == categoryId) playing[i].ApplyVolume();
			}
		}

		/// <summary>Starts the sound; null when there is none to play.</summary>
		public static AudioObjectComponent Play(AudioObject audioObject, Transform parent = null)
		{
			if (!audioObject) return null;

			if (!parent)
			{
				if (!root) root = new GameObject("AudioManager").transform;
				parent = root;
			}

			GameObject go = new GameObject("Audio: " + audioObject.name);
			go.transform.SetParent(parent, false);
			AudioSource source = go.AddComponent<AudioSource>();
			AudioObjectComponent component = go.AddComponent<AudioObjectComponent>();
			component.Initialize(audioObject, source);
			playing.Add(component);
			return component;
		}
	}

	/// <summary>One sound playing; its object is removed when a non-looping sound ends or on Stop(true).</summary>
	[AddComponentMenu("")]
	public sealed class AudioObjectComponent : MonoBehaviour
	{
		private AudioSource source;
		private bool paused;
		private bool stopped;

		internal AudioObject AudioObject { get; private set; }

		internal void Initialize(AudioObject audioObject, AudioSource audioSource)
		{
			AudioObject = audioObject;
			source = audioSource;
			AudioClip[] clips = audioObject.clips;
			source.clip = clips != null && clips.Length > 0 ? clips[UnityEngine.Random.Range(0, clips.Length)] : null;
			source.loop = audioObject.loop;
			source.pitch = audioObject.pitch;
			ApplyVolume();
			source.Play();
		}

		internal void ApplyVolume()
		{
			if (source) source.volume = AudioObject.volume * AudioManager.GetVolume(AudioObject.category);
		}

		public void Pause()
		{
			paused = true;
			if (source) source.Pause();
		}

		public void Continue()
		{
			paused = false;
			stopped = false;
			if (!source) return;
			if (source.time > 0f) source.UnPause();
			else source.Play();
		}

		/// <summary>Stops the sound; with destroy its object is removed too (else Continue starts it again).</summary>
		public void Stop(bool destroy)
		{
			stopped = true;
			if (source) source.Stop();
			if (destroy) Destroy(gameObject);
		}

		private void Update()
		{
			if (!paused && !stopped && source && !source.loop && !source.isPlaying)
			{
				Destroy(gameObject);
			}
		}
	}
}
