// Replacement for the maker's framework (elbeRo): runs a window's transitions and reports when all have finished.
using System;
using System.Collections.Generic;
using elbeRo.UI.Transition;
using UnityEngine;

namespace elbeRo.UI.Window
{
	internal static class WindowTransitions
	{
		// The transitions on the window's own object and those of its transition containers.
		// onComplete runs at once when there are none.
		public static void Run(MonoBehaviour window, bool tweenIn, Action onComplete)
		{
			List<AbstractTransition> transitions = new List<AbstractTransition>(window.GetComponents<AbstractTransition>());
			foreach (ITransitionContainer container in window.GetComponentsInChildren<ITransitionContainer>(true))
			{
				foreach (AbstractTransition transition in container.Transitions)
				{
					if (transition && !transitions.Contains(transition)) transitions.Add(transition);
				}
			}

			int pending = transitions.Count;
			if (pending == 0)
			{
				onComplete();
				return;
			}

			Action<AbstractTransition> finished = t =>
			{
				pending--;
				if (pending == 0) onComplete();
			};
			foreach (AbstractTransition transition in transitions)
			{
				if (tweenIn) transition.TweenIn(finished);
				else transition.TweenOut(finished);
			}
		}
	}
}
