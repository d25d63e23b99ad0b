// Stand-in for the GoKit tween SDK: a running tween, advanced by Go each frame.
using System.Collections.Generic;
using UnityEngine;

public abstract class AbstractGoTween
{
	internal bool isPaused;
	internal bool isDestroyed;
	internal bool isComplete;

	public void pause()
	{
		isPaused = true;
	}

	public void play()
	{
		isPaused = false;
	}

	// Stops the tween where it is; no more callbacks.
	public void destroy()
	{
		isDestroyed = true;
	}

	// Jumps the current iteration to the given time (seconds), without callbacks.
	public abstract void goTo(float time);

	internal abstract void Tick(float deltaTime);
}

public class GoTween : AbstractGoTween
{
	internal readonly object target;
	internal readonly GoUpdateType updateType;
	private readonly float duration;
	private readonly GoTweenConfig config;
	private readonly List<GoTweenProperty> properties = new List<GoTweenProperty>();
	private float delayLeft;
	private bool prepared;
	private bool iterationRunning;
	private int completedIterations;
	private float elapsed;

	internal GoTween(object target, float duration, GoTweenConfig config)
	{
		this.target = target;
		this.duration = duration;
		this.config = config;
		updateType = config.updateType;
		delayLeft = config.delay;
		foreach (GoTweenProperty property in config.properties)
		{
			properties.Add(property.Copy());
		}
	}

	internal bool TargetIsGone
	{
		get
		{
			UnityEngine.Object unityObject = target as UnityEngine.Object;
			return target == null || (unityObject is not null && unityObject == null);
		}
	}

	public override void goTo(float time)
	{
		Prepare();
		elapsed = time < 0f ? 0f : (time > duration ? duration : time);
		Apply();
	}

	internal override void Tick(float deltaTime)
	{
		if (delayLeft > 0f)
		{
			delayLeft -= deltaTime;
			return;
		}
		if (!iterationRunning)
		{
			Prepare();
			iterationRunning = true;
			elapsed = 0f;
			Call(config.onIterationStartHandler);
			if (isDestroyed || isPaused)
			{
				return;
			}
		}

		elapsed += deltaTime;
		if (elapsed > duration)
		{
			elapsed = duration;
		}
		Apply();

		if (elapsed >= duration)
		{
			iterationRunning = false;
			completedIterations++;
			Call(config.onIterationEndHandler);
			if (config.iterations >= 0 && completedIterations >= config.iterations)
			{
				isComplete = true;
				Call(config.onCompleteHandler);
			}
		}
	}

	private void Prepare()
	{
		if (prepared)
		{
			return;
		}
		prepared = true;
		foreach (GoTweenProperty property in properties)
		{
			property.Prepare(target);
		}
	}

	private void Apply()
	{
		float t = duration > 0f ? elapsed / duration : 1f;
		float eased = GoEase.Evaluate(config.easeType, t);
		foreach (GoTweenProperty property in properties)
		{
			property.Apply(target, t, eased);
		}
	}

	private void Call(System.Action<AbstractGoTween> handler)
	{
		if (handler != null && !isDestroyed)
		{
			handler(this);
		}
	}
}
