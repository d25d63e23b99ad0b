// Stand-in for the GoKit tween SDK: the enums that tweens and their callers use.
using System;

public enum GoEaseType
{
	Linear,
	QuadInOut,
	Punch
}

public enum GoUpdateType
{
	Update,
	TimeScaleIndependentUpdate
}

[Flags]
public enum GoShakeType
{
	Position = 1,
	Scale = 2,
	Eulers = 4
}

public enum GoLoopType
{
	RestartFromBeginning
}

public enum GoLookAtType
{
	None
}
