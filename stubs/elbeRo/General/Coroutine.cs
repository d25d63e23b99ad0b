// Replacement for the maker's framework (elbeRo): Coroutine, a job that runs an IEnumerator on the engine's coroutines.
using System;
using System.Collections;
using UnityEngine;

namespace elbeRo.General
{
	/// <summary>
	/// A job over an engine coroutine, run by a shared runner object so it does not depend on its creator being active.
	/// OnJobComplete(wasKilled) fires once when the routine ends or, on the next frame, after KillCoroutine.
	/// </summary>
	public sealed class Coroutine
	{
		public event Action<bool> OnJobComplete;

		private readonly IEnumerator routine;
		private UnityEngine.Coroutine engineCoroutine;
		private bool running;
		private bool completed;

		private Coroutine(IEnumerator routine, Action<bool> onJobComplete)
		{
			this.routine = routine;
			if (onJobComplete != null) OnJobComplete += onJobComplete;
		}

		public static Coroutine Create(IEnumerator routine, bool autoStart = true, Action<bool> onJobComplete = null)
		{
			Coroutine job = new Coroutine(routine, onJobComplete);
			if (autoStart) job.Start();
			return job;
		}

		public void Start()
		{
			if (running || completed) return;
			running = true;
			engineCoroutine = CoroutineRunner.Runner.StartCoroutine(Run());
		}

		public void KillCoroutine()
		{
			if (completed) return;
			if (engineCoroutine != null && CoroutineRunner.Exists)
			{
				CoroutineRunner.Runner.StopCoroutine(engineCoroutine);
			}
			engineCoroutine = null;
			running = false;
			completed = true;
			CoroutineRunner.Runner.StartCoroutine(CompleteNextFrame());
		}

		private IEnumerator Run()
		{
			while (running)
			{
				bool hasNext;
				try
				{
					hasNext = routine.MoveNext();
				}
				catch (Exception exception)
				{
					Debug.LogException(exception);
					hasNext = false;
				}

				if (!hasNext) break;
				yield return routine.Current;
			}

			if (!completed)
			{
				running = false;
				completed = true;
				Complete(false);
			}
		}

		private IEnumerator CompleteNextFrame()
		{
			yield return null;
			Complete(true);
		}

		private void Complete(bool wasKilled)
		{
			Action<bool> handler = OnJobComplete;
			if (handler == null) return;
			try
			{
				handler(wasKilled);
			}
			catch (Exception exception)
			{
				Debug.LogException(exception);
			}
		}

		public static Coroutine WaitForSeconds(float seconds, Action callback)
		{
			return Create(WaitForSecondsRoutine(seconds, callback));
		}

		public static Coroutine WaitFrames(int frames, Action callback)
		{
			return Create(WaitFramesRoutine(frames, callback));
		}

		public static Coroutine WaitForEndOfFrame(Action callback)
		{
			return Create(WaitForEndOfFrameRoutine(callback));
		}

		public static Coroutine WaitWhile(Func<bool> condition, Action callback)
		{
			return Create(WaitWhileRoutine(condition, callback));
		}

		private static IEnumerator WaitForSecondsRoutine(float seconds, Action callback)
		{
			yield return new UnityEngine.WaitForSeconds(seconds);
			if (callback != null) callback();
		}

		private static IEnumerator WaitFramesRoutine(int frames, Action callback)
		{
			for (int i = 0; i < frames; i++) yield return null;
			if (callback != null) callback();
		}

		private static IEnumerator WaitForEndOfFrameRoutine(Action callback)
		{
			yield return new UnityEngine.WaitForEndOfFrame();
			if (callback != null) callback();
		}

		private static IEnumerator WaitWhileRoutine(Func<bool> condition, Action callback)
		{
			while (condition()) yield return null;
			if (callback != null) callback();
		}

		public static implicit operator bool(Coroutine coroutine)
		{
			return coroutine != null && coroutine.running;
		}
	}

	/// <summary>The hidden object whose engine coroutines run the jobs; made again after the engine resets.</summary>
	[AddComponentMenu("")]
	public sealed class CoroutineRunner : MonoBehaviour
	{
		private static CoroutineRunner runner;

		public static bool Exists { get { return runner; } }

		public static CoroutineRunner Runner
		{
			get
			{
				if (!runner)
				{
					GameObject go = new GameObject("elbeRo.CoroutineRunner");
					go.hideFlags = HideFlags.HideAndDontSave;
					runner = go.AddComponent<CoroutineRunner>();
				}
				return runner;
			}
		}
	}
}
