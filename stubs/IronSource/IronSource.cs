// Stand-in for the ironSource ad SDK: never has an ad; a load fails and a show reports not shown (on the next frame, as the SDK answers).
using System;
using System.Collections.Generic;
using UnityEngine;

public class IronSourceError
{
	private readonly string description;

	public IronSourceError(string description)
	{
		this.description = description;
	}

	public string getDescription()
	{
		return description;
	}
}

public class IronSourcePlacement
{
}

public static class IronSourceEvents
{
	public static event Action onInterstitialAdReadyEvent;
	public static event Action<IronSourceError> onInterstitialAdLoadFailedEvent;
	public static event Action<IronSourceError> onInterstitialAdShowFailedEvent;
	public static event Action onInterstitialAdClosedEvent;
	public static event Action<bool> onRewardedVideoAvailabilityChangedEvent;
	public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
	public static event Action<IronSourceError> onRewardedVideoAdShowFailedEvent;
	public static event Action onRewardedVideoAdClosedEvent;

	internal static void RaiseInterstitialAdLoadFailed(IronSourceError error)
	{
		if (onInterstitialAdLoadFailedEvent != null)
		{
			onInterstitialAdLoadFailedEvent(error);
		}
	}

	internal static void RaiseInterstitialAdShowFailed(IronSourceError error)
	{
		if (onInterstitialAdShowFailedEvent != null)
		{
			onInterstitialAdShowFailedEvent(error);
		}
	}

	internal static void RaiseRewardedVideoAdShowFailed(IronSourceError error)
	{
		if (onRewardedVideoAdShowFailedEvent != null)
		{
			onRewardedVideoAdShowFailedEvent(error);
		}
	}
}

public class IronSource
{
	public static IronSource Agent { get; } = new IronSource();

	private static readonly List<Action> answers = new List<Action>();
	private static bool hooked;

	/// <summary>
	/// The app key is ignored and nothing is set up in this stub, whereas the ironSource SDK
	/// initialises itself with it.
	/// </summary>
	public void init(string appKey)
	{
	}

	public void validateIntegration()
	{
		Debug.Log("ironSource stand-in: no ad network is integrated");
	}

	public void loadInterstitial()
	{
		Answer(() => IronSourceEvents.RaiseInterstitialAdLoadFailed(NoFill()));
	}

	public bool isInterstitialReady()
	{
		return false;
	}

	public void showInterstitial(string placementName)
	{
		Answer(() => IronSourceEvents.RaiseInterstitialAdShowFailed(NoFill()));
	}

	public bool isRewardedVideoAvailable()
	{
		return false;
	}

	public void showRewardedVideo(string placementName)
	{
		Answer(() => IronSourceEvents.RaiseRewardedVideoAdShowFailed(NoFill()));
	}

	private static IronSourceError NoFill()
	{
		return new IronSourceError("No ads to show");
	}

	// The SDK answers on a later frame, never inside the call.
	private static void Answer(Action answer)
	{
		if (!hooked)
		{
			hooked = true;
			EngineLoop.BeforeUpdate += Update;
			EngineLoop.Resetting += Reset;
		}
		answers.Add(answer);
	}

	private static void Update(float deltaTime)
	{
		Action[] due = answers.ToArray();
		answers.Clear();
		foreach (Action answer in due)
		{
			answer();
		}
	}

	private static void Reset()
	{
		// Answers still queued when the engine loop resets are dropped, so the events they would
		// raise never fire.
		answers.Clear();
		EngineLoop.BeforeUpdate -= Update;
		EngineLoop.Resetting -= Reset;
		hooked = false;
	}
}
