// Stand-in for the Unity engine: coroutines and their yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator Root;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool finished;
		internal object waitFor;
		internal int waitFrame;
		internal float resumeTime;

		internal Coroutine() { }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	internal static class Coroutines
	{
		static readonly List<Coroutine> running = new List<Coroutine>();
		static readonly List<Coroutine> endOfFrame = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, Root = routine };
			c.stack.Push(routine);
			owner.coroutines.Add(c);
			running.Add(c);
			Advance(c);
			return c;
		}

		internal static void Stop(Coroutine c)
		{
			c.finished = true;
			running.Remove(c);
			if (c.owner != null) c.owner.coroutines.Remove(c);
		}

		internal static void Clear()
		{
			running.Clear();
			endOfFrame.Clear();
		}

		// Runs the coroutine until its next yield; a yielded enumerator runs nested, right away.
		static void Advance(Coroutine c)
		{
			while (!c.finished)
			{
				IEnumerator top = c.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogException(e);
					Stop(c);
					return;
				}
				if (c.finished) return;
				if (!moved)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) { Stop(c); return; }
					continue;
				}
				object yielded = top.Current;
				if (yielded is IEnumerator nested)
				{
					c.stack.Push(nested);
					continue;
				}
				c.waitFor = yielded;
				c.waitFrame = Time.frameCount;
				if (yielded is WaitForSeconds wait) c.resumeTime = Time.time + wait.seconds;
				if (yielded is WaitForEndOfFrame) endOfFrame.Add(c);
				return;
			}
		}

		static bool Ready(Coroutine c)
		{
			object wait = c.waitFor;
			if (wait is WaitForEndOfFrame) return false;
			if (wait is Coroutine other) return other.finished;
			if (wait is WaitForSeconds) return Time.frameCount > c.waitFrame && Time.time >= c.resumeTime;
			// Every other yielded value, null included, resumes after Update on a later frame;
			// Unity gives some engine yield types, such as WaitForFixedUpdate, their own timing,
			// which this stub does not.
			return Time.frameCount > c.waitFrame;
		}

		internal static void StepFrame()
		{
			foreach (Coroutine c in running.ToArray())
			{
				if (c.finished) continue;
				if (!c.owner.isActiveAndEnabled && (c.owner.isDestroyed || !c.owner.gameObject.activeInHierarchy)) { Stop(c); continue; }
				if (Ready(c)) Advance(c);
			}
		}

		internal static void StepEndOfFrame()
		{
			Coroutine[] due = endOfFrame.ToArray();
			endOfFrame.Clear();
			foreach (Coroutine c in due)
				if (!c.finished) Advance(c);
		}
	}
}
