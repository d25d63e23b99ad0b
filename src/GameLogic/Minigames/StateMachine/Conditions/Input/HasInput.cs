/*
 * Passes when input availability matches hasInput, recomputed on each state update. With a
 * positive time, the match must last longer than that many seconds of unscaled time.
 */
using HorseHotel.GameLogic.Tutorial.Conditions;
using elbeRo.GameObjectStateMachine.Conditions;
using elbeRo.Input;
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Conditions.Input
{
	[AddComponentMenu("HorseHotel/Input/Has Input")]
	public sealed class HasInput : AbstractCondition, ITutorialStateMachineCondition, IMinigameStateMachineCondition
	{
		[SerializeField]
		private bool hasInput;
		
		[SerializeField]
		private FloatParameter time = -1f;

		private bool isValid;

		private float inputTime;

		public override bool Validate()
		{
			return this.isValid;
		}

		public override void OnStateEntered()
		{
			base.OnStateEntered();
			this.isValid = false;
			this.inputTime = 0f;
		}

		public override void OnStateUpdated()
		{
			base.OnStateUpdated();
			// A zero or negative time, including the default of -1, makes the check immediate.
			if (time.Value <= 0f)
			{
				this.isValid = (InputHelper.IsInputAvailable() == this.hasInput);
			}
			else if (InputHelper.IsInputAvailable() == this.hasInput)
			{
				this.inputTime += Time.unscaledDeltaTime;
				// Example: with time 0.5, matching frames totalling 0.6 seconds pass; a mismatch
				// in between resets the timer to zero.
				this.isValid = (inputTime > time.Value);
			}
			else
			{
				this.inputTime = 0f;
			}
		}
	}
}
