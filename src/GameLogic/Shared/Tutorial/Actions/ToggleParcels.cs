/*
 * Tutorial action that, on state enter, makes every parcel in the local player's record
 * interactable or not, according to a bool parameter.
 */
namespace HorseHotel.GameLogic.Shared.Tutorial.Actions
{
	using HorseHotel.Database;
	using HorseHotel.GameLogic.Player;
	using HorseHotel.GameLogic.World.Buildings.Stable;
	using HorseHotel.GameLogic.World.Paddock;
	using HorseHotel.GameLogic.World.Tutorial.Actions;
	using elbeRo.StateMachine.Parameters;
	using UnityEngine;

	[UnityEngine.AddComponentMenu("HorseHotel/Shared/Tutorials/Toggle Parcels")]
	public sealed class ToggleParcels : AbstractTutorialAction
	{
        [SerializeField]
        private BoolParameter value;

		public override void OnStateEnter()
		{
			base.OnStateEnter();

            ParcelRuntimeDatabase parcels = LocalPlayer.Instance.Record.Parcels;
            parcels.ForEach(parcel =>
			{
				// The value is set through each parcel's controller and persists after the state
				// exits.
				parcel.Controller.Parcel.IsInteractable = this.value.Value;
			});
        }
	}
}
