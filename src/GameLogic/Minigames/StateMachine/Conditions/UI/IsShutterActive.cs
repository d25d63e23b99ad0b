/*
 * Treats the shutter mask as active while it is not hiding, and passes when that matches
 * transitionOnActive.
 */
using HorseHotel.GameLogic.Tutorial.Conditions;
using HorseHotel.UI.Dialogs;
using elbeRo.Singleton;
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Conditions.UI
{
	[AddComponentMenu("HorseHotel/UI/Is Shutter Active")]
	public sealed class IsShutterActive : AbstractMinigameCondition
	{
		[SerializeField]
		private BoolParameter transitionOnActive;

		public override bool Validate()
		{
			return transitionOnActive.Value == !UIShutterMask.Instance.IsHiding;
		}
	}
}
