/*
 * On state entry, gives the local player's treat item to the horse and, if that succeeds, can show
 * the change in the attribute that the item's HorseAttributeComponent names. The item parameter
 * must hold ItemSettings, or nothing happens.
 */
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Items;
using HorseHotel.GameLogic.Player;
using HorseHotel.UI.Dialogs;
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Horses
{
	[AddComponentMenu("HorseHotel/Horses/Consume Treat Item")]
	public sealed class ConsumeTreatItem : AbstractAction
	{
		#region HORSE
		[SerializeField]
		private InstanceParameter horse;
		#endregion

		#region ITEM
		[SerializeField]
		private ObjectParameter item;
		#endregion

		#region DURATION
		[SerializeField]
		private FloatParameter duration;
		#endregion

		#region SHOW DIALOG
		[SerializeField]
		private BoolParameter showDialog = true;
		#endregion

		public override void OnStateEnter()
		{
			base.OnStateEnter();

			var itemSettings = item.Value as ItemSettings;

			if (itemSettings != null)
			{
				// A fresh ItemRecord is built from the settings on each entry and handed to
				// GiveTreat.
				var itemRecord = new ItemRecord(itemSettings);
				var horseRecord = horse.Value as HorseRecord;

				var horseTreat = itemSettings.GetComponent<HorseAttributeComponent>();
				// Taken before GiveTreat so the dialog can compare before and after.
				int oldValue = horseRecord.Attributes.GetAttribute(horseTreat.AttributeType).Value;

				// The dialog is shown only when GiveTreat reports success; on failure the action
				// does nothing further.
				if (LocalPlayer.Instance.GiveTreat(horseRecord, itemRecord))
				{
					int newValue = horseRecord.Attributes.GetAttribute(horseTreat.AttributeType).Value;

					if (showDialog.Value)
					{
						// The duration parameter sets how long the dialog is shown for this
						// action, unlike the fixed 1 used by AddRemoveHorseAttribute.
						elbeRo.Singleton.MonoBehaviourSingleton<UIMinigameResultDialog>.Instance.Show(horse.Value as HorseRecord, horseTreat.AttributeType, oldValue, newValue, duration);
					}
				}
			}
		}
	}
}
