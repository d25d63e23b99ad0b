/*
 * On entering its state, shows or hides the lock visuals of each parcel the local player has not
 * yet unlocked, all according to the show parameter.
 */
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Player;
using HorseHotel.GameLogic.Tutorial;
using HorseHotel.GameLogic.World.Paddock;
using elbeRo.GameObjectStateMachine;
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace HorseHotel.GameLogic.Minigames.Statemachine.Actions.UI
{
	[AddComponentMenu("HorseHotel/GameLogic/Minigames/Statemachine/Actions/UI/Toggle Parcel Locks")]
	public sealed class ToggleParcelLocks : StateMachine.Actions.AbstractAction
	{
		[SerializeField]
		private BoolParameter show;

		public override void OnStateEnter()
		{
			base.OnStateEnter();
			
			var player = LocalPlayer.Instance;
			
			var lockedParcels = player.Record.Parcels.FindAll(parcel => !parcel.IsUnlocked);
			for (var i = 0; i < lockedParcels.Count; i++)
			{
				var lockedParcel = lockedParcels[i];
				var model = lockedParcel.Controller.Parcel.ModelInstance;
				// Passing true also searches inactive children, so a lock group hidden by an
				// earlier run can be found and shown again; the first Animator found is taken as
				// the lock group.
				var lockGroupAnimator = model.GetComponentInChildren<Animator>(true);
				var lockGroupGameObject = lockGroupAnimator.gameObject;			
				lockGroupGameObject.SetActive(show.Value);
			}
		}
	}
}
