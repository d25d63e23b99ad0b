// Stand-in for the TouchKit gesture SDK: feeds the engine's pointer input (first touch, else the mouse) to the added recognizers each frame.
using System.Collections.Generic;
using UnityEngine;

public static class TouchKit
{
	private static readonly List<TKSwipeRecognizer> recognizers = new List<TKSwipeRecognizer>();
	private static bool hooked;
	private static bool pressed;
	private static float clock;

	public static void addGestureRecognizer(TKSwipeRecognizer recognizer)
	{
		Hook();
		if (!recognizers.Contains(recognizer))
		{
			recognizers.Add(recognizer);
			// A recognizer added mid-press starts with the next press.
			recognizer.Cancel();
		}
	}

	public static void removeGestureRecognizer(TKSwipeRecognizer recognizer)
	{
		recognizers.Remove(recognizer);
		recognizer.Cancel();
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
		recognizers.Clear();
		pressed = false;
		clock = 0f;
		EngineLoop.BeforeUpdate -= Update;
		EngineLoop.Resetting -= Reset;
		hooked = false;
	}

	private static void Update(float deltaTime)
	{
		bool down;
		bool held;
		bool up;
		Vector2 point;
		if (Input.touchCount > 0)
		{
			// Only the first touch is read; TouchKit tracks several touches at once.
			Touch touch = Input.GetTouch(0);
			down = touch.phase == TouchPhase.Began;
			up = touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled;
			held = !up;
			point = touch.position;
		}
		else
		{
			down = Input.GetMouseButtonDown(0);
			up = Input.GetMouseButtonUp(0);
			held = Input.GetMouseButton(0);
			Vector3 mouse = Input.mousePosition;
			point = new Vector2(mouse.x, mouse.y);
		}

		clock += deltaTime;
		float time = clock;
		foreach (TKSwipeRecognizer recognizer in recognizers.ToArray())
		{
			if (down)
			{
				recognizer.Began(point, time);
			}
			else if (up || (pressed && !held))
			{
				recognizer.Ended(point, time);
			}
			else if (held)
			{
				recognizer.Moved(point);
			}
		}
		pressed = held && !up;
	}
}
