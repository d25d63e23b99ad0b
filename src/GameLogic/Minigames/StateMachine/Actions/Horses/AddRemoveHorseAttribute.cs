/*
 * On state entry, adds the delta parameter to one attribute of the given horse and can show the
 * result dialog with the attribute's value before and after. Nothing happens when the parameter
 * does not hold a HorseRecord.
 */
using elbeRo.Attributes;
using elbeRo.StateMachine.Parameters;
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.World.Tutorial.Actions;
using HorseHotel.UI.Dialogs;
using UnityEngine;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Horses
{
	[AddComponentMenu("HorseHotel/Horses/Add or Remove Horse Attribute")]
	public sealed class AddRemoveHorseAttribute : AbstractAction, ITutorialStateMachineAction
	{
		#region HORSE
		[SerializeField]
		private InstanceParameter horse;
		#endregion

		#region DELTA
		[SerializeField]
		private IntParameter delta;
		#endregion

		#region HORSE ATTRIBUTE TYPE
		[SerializeField]
		[EnumFlagMask]
		private HorseAttributeType horseAttributeType = HorseAttributeType.Energy;
		#endregion

		#region SHOW DIALOG
		[SerializeField]
		private BoolParameter showDialog = true;
		#endregion

		public override void OnStateEnter()
		{
			base.OnStateEnter();

			var horseRecord = horse.Value as HorseRecord;

			if (horseRecord != null)
			{
				// Read before the change so the dialog can show both values.
				int oldValue = horseRecord.Attributes.GetAttribute(horseAttributeType).Value;

				horseRecord.AddRemoveAttribute(horseAttributeType, delta.Value);

				// Read back after the call rather than computed as oldValue plus delta, so the
				// dialog shows the value the record actually holds afterwards; for example, old 40
				// and delta 10 show 40 and whatever the attribute then reads.
				int newValue = horseRecord.Attributes.GetAttribute(horseAttributeType).Value;

				if (showDialog.Value)
				{
					// The dialog always gets a duration of 1.
					elbeRo.Singleton.MonoBehaviourSingleton<UIMinigameResultDialog>.Instance.Show(horseRecord, horseAttributeType, oldValue, newValue, 1f);
				}
			}
		}
	}
}
