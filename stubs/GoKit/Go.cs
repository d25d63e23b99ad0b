// Stand-in for the GoKit tween SDK: Go, which starts tweens and advances them with the engine's frames.
using System.Collections.Generic;
using UnityEngine;

public static class Go
{
	private static readonly List<GoTween> tweens = new List<GoTween>();
	private static bool hooked;

	public static GoTween to(object target, float duration, GoTweenConfig config)
	{
		Hook();
		GoTween tween = new GoTween(target, duration, config);
		tweens.Add(tween);
		return tween;
	}

	public static void killAllTweensWithTarget(object target)
	{
		foreach (GoTween tween in tweens)
		{
			if (tween.target == target)
			{
				tween.destroy();
			}
		}
		tweens.RemoveAll(tween => tween.isDestroyed);
	}

	private static void Hook()
	{
		if (hooked)
		{
			return;
		}
		hooked = true;
		EngineLoop.BeforeUpdate += Update;
		EngineLoop.Resetting += Reset;
	}

	private static void Reset()
	{
		tweens.Clear();
		EngineLoop.BeforeUpdate -= Update;
		EngineLoop.Resetting -= Reset;
		hooked = false;
	}

	private static void Update(float deltaTime)
	{
		foreach (GoTween tween in tweens.ToArray())
		{
			if (tween.isDestroyed || tween.isComplete)
			{
				continue;
			}
			if (tween.TargetIsGone)
			{
				tween.destroy();
				continue;
			}
			if (tween.isPaused)
			{
				continue;
			}
			tween.Tick(tween.updateType == GoUpdateType.TimeScaleIndependentUpdate ? Time.unscaledDeltaTime : deltaTime);
		}
		tweens.RemoveAll(tween => tween.isDestroyed || tween.isComplete);
	}
}
