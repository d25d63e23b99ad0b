/*
 * Base for minigame actions that act on the horse held in a serialized instance parameter. It
 * resolves that parameter to a HorseRecord and then to its HorseController.
 */
using HorseHotel.GameLogic.Horses;
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Horses
{
	public abstract class AbstractHorseAction : AbstractAction
	{
		#region HORSE
		[SerializeField]
		private InstanceParameter horse;
		#endregion

		protected HorseController HorseController
		{
			get
			{
				var horseRecord = HorseRecord;
				// Yields null unless the record is set, has a controller, and its agent's
				// controller is a HorseController.
				if (horseRecord && horseRecord.Controller != null && horseRecord.Agent.Controller is HorseController)
				{
					return horseRecord.Controller as HorseController;
				}

				return null;
			}
		}

		protected HorseRecord HorseRecord
		{
			get
			{
				// Any value that is not a HorseRecord, including null, gives null.
				if (horse.Value is HorseRecord)
				{
					return horse.Value as HorseRecord;
				}

				return null;
			}
		}
	}
}
