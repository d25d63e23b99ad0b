// Stand-in for the GoKit tween SDK: the chained settings of a tween (what it changes, delay, ease, loops, callbacks).
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoTweenConfig
{
	internal readonly List<GoTweenProperty> properties = new List<GoTweenProperty>();

	// -1 repeats until the tween is destroyed.
	public int iterations = 1;
	public GoLoopType loopType = GoLoopType.RestartFromBeginning;
	internal float delay;
	internal GoEaseType easeType = GoEaseType.Linear;
	internal GoUpdateType updateType = GoUpdateType.Update;

	internal Action<AbstractGoTween> onIterationStartHandler;
	internal Action<AbstractGoTween> onIterationEndHandler;
	internal Action<AbstractGoTween> onCompleteHandler;

	public GoTweenConfig position(Vector3 endValue)
	{
		properties.Add(new GoValueProperty("position", endValue, false));
		return this;
	}

	public GoTweenConfig localPosition(Vector3 endValue)
	{
		properties.Add(new GoValueProperty("localPosition", endValue, false));
		return this;
	}

	public GoTweenConfig scale(Vector3 endValue, bool isRelative = false)
	{
		properties.Add(new GoValueProperty("localScale", endValue, isRelative));
		return this;
	}

	public GoTweenConfig rotation(Quaternion endValue)
	{
		properties.Add(new GoQuaternionProperty("rotation", endValue));
		return this;
	}

	public GoTweenConfig shake(Vector3 shakeMagnitude, GoShakeType shakeType)
	{
		properties.Add(new GoShakeProperty(shakeMagnitude, shakeType));
		return this;
	}

	/// <summary>
	/// lookAtType is ignored in this stub. GoKit turns the transform along the path for its other
	/// look-at types, but None, the only value here, turns nothing in either.
	/// </summary>
	public GoTweenConfig positionPath(GoSpline path, bool isRelative = false, GoLookAtType lookAtType = GoLookAtType.None)
	{
		properties.Add(new GoPathProperty(path, isRelative, false));
		return this;
	}

	public GoTweenConfig localPositionPath(GoSpline path, bool isRelative = false, GoLookAtType lookAtType = GoLookAtType.None)
	{
		properties.Add(new GoPathProperty(path, isRelative, true));
		return this;
	}

	// Any Color property of the target, by name (e.g. a Graphic's "color").
	public GoTweenConfig colorProp(string propertyName, Color endValue)
	{
		properties.Add(new GoValueProperty(propertyName, endValue, false));
		return this;
	}

	public GoTweenConfig setDelay(float seconds)
	{
		delay = seconds;
		return this;
	}

	public GoTweenConfig setEaseType(GoEaseType easeType)
	{
		this.easeType = easeType;
		return this;
	}

	public GoTweenConfig setUpdateType(GoUpdateType updateType)
	{
		this.updateType = updateType;
		return this;
	}

	public GoTweenConfig onIterationStart(Action<AbstractGoTween> handler)
	{
		onIterationStartHandler = handler;
		return this;
	}

	public GoTweenConfig onIterationEnd(Action<AbstractGoTween> handler)
	{
		onIterationEndHandler = handler;
		return this;
	}

	public GoTweenConfig onComplete(Action<AbstractGoTween> handler)
	{
		onCompleteHandler = handler;
		return this;
	}
}
