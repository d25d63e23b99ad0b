/*
 * Base class that marks conditions as usable in minigame transitions; validation passes straight
 * to the inherited check.
 */
using HorseHotel.GameLogic.World;
using elbeRo.StateMachine.Conditions;
using UnityEngine;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Conditions
{
	public abstract class AbstractMinigameCondition : SerializedCondition, IMinigameStateMachineCondition
	{
		public override bool Validate()
		{
			return base.Validate();
		}
	}
}
