// Stand-in for the TouchKit gesture SDK: a swipe (press, a quick straight move far enough, release), in screen pixels.
using System;
using UnityEngine;

public class TKSwipeRecognizer
{
	// The whole swipe, press to release, must take no longer than this.
	private const float MaximumSwipeDuration = 0.5f;

	private readonly TKSwipeDirection swipesToDetect;
	private readonly float minimumDistance;
	private readonly float allowedVariance;

	private bool tracking;
	private Vector2 startPoint;
	private float startTime;
	private float largestDeviationX;
	private float largestDeviationY;

	public event Action<TKSwipeRecognizer> gestureRecognizedEvent;

	public TKSwipeRecognizer(TKSwipeDirection swipesToDetect, float minimumDistance, float allowedVariance)
	{
		this.swipesToDetect = swipesToDetect;
		this.minimumDistance = minimumDistance;
		this.allowedVariance = allowedVariance;
	}

	internal void Began(Vector2 point, float time)
	{
		tracking = true;
		startPoint = point;
		startTime = time;
		largestDeviationX = 0f;
		largestDeviationY = 0f;
	}

	internal void Moved(Vector2 point)
	{
		if (!tracking)
		{
			return;
		}
		largestDeviationX = Math.Max(largestDeviationX, Math.Abs(point.x - startPoint.x));
		largestDeviationY = Math.Max(largestDeviationY, Math.Abs(point.y - startPoint.y));
	}

	internal void Ended(Vector2 point, float time)
	{
		if (!tracking)
		{
			return;
		}
		tracking = false;
		Moved(point);
		if (time - startTime > MaximumSwipeDuration)
		{
			return;
		}

		float dx = point.x - startPoint.x;
		float dy = point.y - startPoint.y;
		TKSwipeDirection direction;
		if (Math.Abs(dx) >= Math.Abs(dy))
		{
			// Horizontal: far enough sideways, never straying more than the variance up or down.
			if (Math.Abs(dx) < minimumDistance || largestDeviationY > allowedVariance)
			{
				return;
			}
			direction = dx > 0f ? TKSwipeDirection.Right : TKSwipeDirection.Left;
		}
		else
		{
			if (Math.Abs(dy) < minimumDistance || largestDeviationX > allowedVariance)
			{
				return;
			}
			// Screen y grows upward.
			direction = dy > 0f ? TKSwipeDirection.Up : TKSwipeDirection.Down;
		}

		if ((swipesToDetect & direction) != 0 && gestureRecognizedEvent != null)
		{
			gestureRecognizedEvent(this);
		}
	}

	internal void Cancel()
	{
		tracking = false;
	}
}
