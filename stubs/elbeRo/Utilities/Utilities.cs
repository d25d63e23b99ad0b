// Replacement for the maker's framework (elbeRo): counting numbers up over time, layer masks, loading scenes.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using Coroutine = elbeRo.General.Coroutine;

namespace elbeRo.Utilities
{
	public static class CounterUtility
	{
		/// <summary>
		/// After delay seconds, counts from from to to over duration seconds, calling onCount with each new value (the last is to),
		/// then onComplete. easing maps the time fraction (0..1) to the value fraction; null is linear.
		/// </summary>
		public static Coroutine StartCountUpTime(int from, int to, float duration, float delay, Action<int> onCount, Action onComplete = null, Func<float, float> easing = null)
		{
			return Coroutine.Create(CountUp(from, to, duration, delay, onCount, onComplete, easing));
		}

		private static IEnumerator CountUp(int from, int to, float duration, float delay, Action<int> onCount, Action onComplete, Func<float, float> easing)
		{
			if (delay > 0f) yield return new WaitForSeconds(delay);

			int last = from;
			float elapsed = 0f;
			while (elapsed < duration)
			{
				float t = elapsed / duration;
				if (easing != null) t = easing(t);
				int value = Mathf.RoundToInt(Mathf.Lerp(from, to, t));
				if (value != last)
				{
					last = value;
					if (onCount != null) onCount(value);
				}
				yield return null;
				elapsed += Time.deltaTime;
			}

			if (onCount != null) onCount(to);
			if (onComplete != null) onComplete();
		}
	}

	public static class LayerMaskUtility
	{
		/// <summary>The mask holding only the given layers.</summary>
		public static int OnlyIncluding(params int[] layers)
		{
			int mask = 0;
			for (int i = 0; i < layers.Length; i++) mask |= 1 << layers[i];
			return mask;
		}
	}

	public static class SceneUtility
	{
		/// <summary>After delayFrames frames, loads the scene (added to the open ones when additive), then calls onLoaded(sceneName) a frame later.</summary>
		public static Coroutine LoadScene(string sceneName, Action<string> onLoaded, int delayFrames, bool additive)
		{
			return Coroutine.Create(Load(sceneName, onLoaded, delayFrames, additive));
		}

		private static IEnumerator Load(string sceneName, Action<string> onLoaded, int delayFrames, bool additive)
		{
			for (int i = 0; i < delayFrames; i++) yield return null;

			SceneManager.LoadScene(sceneName, additive ? LoadSceneMode.Additive : LoadSceneMode.Single);
			yield return null;

			if (onLoaded != null) onLoaded(sceneName);
		}
	}
}
