/*
 * Counts how long the pointer has been moving over the horse. It subscribes to the agent's
 * pointer-move event on entry and unsubscribes on exit. The elapsed time goes into a shared
 * parameter, which can be reset while no input is present.
 */
using elbeRo.Input;
using elbeRo.StateMachine.Parameters;
using HorseHotel.GameLogic.Horses;
using UnityEngine;
using UnityEngine.EventSystems;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Horses
{
	[AddComponentMenu("HorseHotel/Horses/Handle Pointer Move")]
	public sealed class HandlePointerMove : AbstractHorseAction
	{
		#region MOVE TIME
		[SerializeField]
		[Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
		private FloatParameter moveTime = 0.0f;
		#endregion

		#region RESET ON POINTER UP
		[SerializeField]
		private bool resetOnPointerUp = true;
		#endregion

		public override void OnStateEnter()
		{
			base.OnStateEnter();

			var horseController = HorseController;
			if (horseController)
			{
				horseController.HorseAgent.OnPointerMove += HandleHorseMoveEvent;
			}
		}

		public override void OnStateExit()
		{
			base.OnStateExit();

			var horseController = HorseController;
			if (horseController)
			{
				// Unsubscribes from the agent HorseController resolves at exit, which must be the
				// same agent as at entry for the handler to be removed.
				horseController.HorseAgent.OnPointerMove -= HandleHorseMoveEvent;
			}
		}

		public override void OnStateUpdated()
		{
			base.OnStateUpdated();

			// Resets to zero on any update without input, so the time counts only continuous
			// movement.
			if (resetOnPointerUp && !InputHelper.IsInputAvailable())
			{
				moveTime.Value = 0.0f;
			}
		}

		private void HandleHorseMoveEvent(AbstractHorseAgent agent, PointerEventData pointerEvent)
		{
			// Events with a zero delta add nothing, so a pointer that is held still does not add
			// time.
			if (pointerEvent.delta.sqrMagnitude > 0.0f)
			{
				// Adds the frame's unscaled time for each moving event, so Time.timeScale has no
				// effect. Example: three moving events in 0.016 s frames add 0.048.
				moveTime.Value = moveTime.Value + Time.unscaledDeltaTime;
			}
		}
	}
}
