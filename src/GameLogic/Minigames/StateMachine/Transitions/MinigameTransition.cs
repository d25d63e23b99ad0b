/*
 * Transition for minigame state graphs that lists general, minigame and shared condition
 * interfaces as the condition types it accepts.
 */
using HorseHotel.GameLogic.Minigames.StateMachine.Conditions;
using HorseHotel.GameLogic.Shared.StateMachine.Conditions;
using elbeRo.StateMachine;
using elbeRo.StateMachine.Conditions;
using UnityEngine;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Transitions
{
	public sealed class MinigameTransition : SerializedTransition
	{
		public override System.Type[] ConditionTypes
		{
			get
			{
				return new [] { typeof(IStateMachineCondition), typeof(IMinigameStateMachineCondition), typeof(ISharedCondition) };
			}
		}
	}
}
