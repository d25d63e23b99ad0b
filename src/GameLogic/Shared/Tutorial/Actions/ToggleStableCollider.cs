/*
 * Tutorial action that enables or disables the stable's collider on state enter from a bool
 * parameter; the setting stays in place when the state exits.
 */
namespace HorseHotel.GameLogic.Shared.Tutorial.Actions
{
	using HorseHotel.GameLogic.World.Buildings.Stable;
	using HorseHotel.GameLogic.World.Tutorial.Actions;
	using elbeRo.StateMachine.Parameters;

	[UnityEngine.AddComponentMenu("HorseHotel/Shared/Tutorials/Toggle Stable Collider")]
	public sealed class ToggleStableCollider : AbstractTutorialAction
	{
        [UnityEngine.SerializeField]
        private BoolParameter value;

		public override void OnStateEnter()
		{
            base.OnStateEnter();
            
			StableController.Instance.StableCollider.enabled = this.value.Value;
		}
	}
}
