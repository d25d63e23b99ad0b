/*
 * On each state update, sets the over parameter to whether the pointer is hovering over the horse
 * agent's GameObject.
 */
using elbeRo.StateMachine.Parameters;
using UnityEngine;
using UnityEngine.EventSystems;
using HorseHotel.GameLogic.Horses;
using elbeRo.Input;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Horses
{
	[AddComponentMenu("HorseHotel/Horses/Get Pointer Over")]
	public sealed class GetPointerOver : AbstractHorseAction
	{
		#region OVER
		[SerializeField]
		[Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
		private BoolParameter over;
		#endregion

		public override void OnStateUpdated()
		{
			base.OnStateUpdated();

			var horseController = HorseController;
			if (HorseController)
			{
				// Touch index 0 on mobile, the left mouse button's pointer ID elsewhere.
				int pointerIndex = Application.isMobilePlatform ? 0 : AdvancedInputModule.kMouseLeftId;
				var pointerEventData = AdvancedInputModule.Current.GetLastPointerEventDataPublic(pointerIndex);

				// False when the input module has no event data for that pointer yet.
				over.Value = pointerEventData != null ? pointerEventData.hovered.Contains(horseController.HorseAgent.cachedGameObject) : false;
			}
			else
			{
				// Cleared when there is no horse, so a stale true is not kept.
				over.Value = false;
			}
		}
	}
}
