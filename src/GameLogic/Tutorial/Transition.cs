/*
 * Transition type for tutorial state machines whose conditions may be generic, tutorial-specific
 * or shared; IsDragging qualifies through the tutorial interface.
 */
namespace HorseHotel.GameLogic.Tutorial
{
    using HorseHotel.GameLogic.Shared.StateMachine.Conditions;
	using HorseHotel.GameLogic.Tutorial.Conditions;
	using elbeRo.StateMachine.Conditions;
    using elbeRo.StateMachine;
    using System;

	public class Transition : SerializedTransition
	{
		public override Type[] ConditionTypes
		{
			get
			{
				return new Type[] {	typeof(IStateMachineCondition), 
									typeof(ITutorialStateMachineCondition), 
									typeof(ISharedCondition) };
			}
		}
	}
}
