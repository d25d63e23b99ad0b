/*
 * Tutorial action that, on state enter, enables or disables the collider held in an instance
 * parameter, and can keep reapplying that value on each update.
 */
using HorseHotel.GameLogic.Tutorial;
using UnityEngine;
using HorseHotel.GameLogic.World.Buildings;
using HorseHotel.GameLogic.Player;
using elbeRo.Graphs;
using elbeRo.StateMachine.Parameters;
using HorseHotel.GameLogic.World.Paddock;
using elbeRo.UI.Window;
using HorseHotel.GameLogic.World.Tutorial.Actions;
using elbeRo.Database;
using elbeRo.UI;
using HorseHotel.UI;

namespace HorseHotel.GameLogic.Shared.Tutorial.Actions.Minigames
{
	[UnityEngine.AddComponentMenu("Collider/Toggle Collider Instance")]
	public sealed class ToggleColliderInstance : AbstractTutorialAction
	{
        [SerializeField]
        private InstanceParameter colliderInstance;
        [SerializeField]
        private BoolParameter enable;
        [SerializeField]
        private bool everyFrame = false;

		public override void OnStateEnter()
		{
			base.OnStateEnter();

            // An unset instance does nothing; a value that isn't a Collider only logs an error.
            if(this.colliderInstance.Value != null)
            {
                var collider = this.colliderInstance.Value as Collider;
                if(collider != null)
                {
                    // For example, a collider named Gate with the value false logs "Gate is
                    // False".
                    Debug.Log(collider.name + " is " + enable.Value);
                    // The collider keeps this setting after the state exits; nothing here restores
                    // it.
                    collider.enabled = this.enable.Value;
                }
                else
                {
                    Debug.LogError(this.colliderInstance.Value + " isn't a Collider");
                }
            }

		}

        /// <summary>
        /// With everyFrame set, the value is reapplied every update, so later changes to the enable
        /// parameter take effect while the state is active. An instance that is no Collider is skipped.
        /// </summary>
        public override void OnStateUpdated()
        {
            base.OnStateUpdated();

            // The type test also rejects null, so an unset instance is skipped without an error.
            if(everyFrame && this.colliderInstance.Value is Collider)
            {
                var collider = this.colliderInstance.Value as Collider;
                collider.enabled = this.enable.Value;
            }
        }
    }
}
