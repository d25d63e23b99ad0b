/*
 * Passes when the horse's energy sufficiency for the given delta matches the equals parameter. On
 * a mismatch it may show a localized insufficient-energy tutorial message; without a horse record
 * it always fails.
 */
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Tutorial.Conditions;
using HorseHotel.UI.Dialogs;
using elbeRo.Localization;
using elbeRo.Serialization;
using elbeRo.Singleton;
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Conditions.Horses
{
	[AddComponentMenu("HorseHotel/Check Energy Sufficiency")]
	public sealed class CheckEnergySufficiency : AbstractMinigameCondition, ITutorialStateMachineCondition
	{
		[SerializeField]
		private InstanceParameter horseParameter;
		
		[SerializeField]
		private IntParameter deltaParameter;
		
		[SerializeField]
		private BoolParameter showInsufficiencyDialog = true;

		[SerializeField]
		private BoolParameter equals = true;

		public override bool Validate()
		{
			var horseRecord = horseParameter.Value as HorseRecord;
			if (horseRecord != null)
			{
				// Example: with equals true it passes only when the horse has enough energy for
				// the delta; with equals false, only when it lacks it.
				if (horseRecord.CheckAttributeSufficiency(HorseAttributeType.Energy, deltaParameter.Value) == equals.Value)
				{
					return true;
				}
				// The message appears only when energy is really short, so a mismatch caused by
				// having enough energy shows nothing.
				if (showInsufficiencyDialog.Value && !horseRecord.CheckAttributeSufficiency(HorseAttributeType.Energy, deltaParameter.Value))
				{
					var insufficientEnergy = Localizer.Get("Insufficent.Energy");
					UITutorialMessage.Instance.Show(insufficientEnergy, false, 3f, false, true, () =>
					{
					});
				}
			}
			return false;
		}
	}
}
