// Stand-in for the TouchKit gesture SDK: the directions a swipe recognizer listens for.
using System;

[Flags]
public enum TKSwipeDirection
{
	Left = 1,
	Right = 2,
	Up = 4,
	Down = 8,
	Horizontal = Left | Right,
	Vertical = Up | Down,
	All = Horizontal | Vertical
}
