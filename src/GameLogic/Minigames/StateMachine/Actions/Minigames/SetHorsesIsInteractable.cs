/*
 * Turns the interactable flag of the minigame's current target on or off, but only when that
 * target is a HorseController; any other target, or none, leaves everything unchanged.
 */
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Minigames.StateMachine;
using HorseHotel.GameLogic.Minigames.StateMachine.Actions;
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Minigames
{
    [AddComponentMenu("HorseHotel/Minigame/Set Horse Is Interactable")]
    public sealed class SetHorsesIsInteractable : AbstractAction
    {
        [SerializeField]
        private BoolParameter enable;

        public override void OnStateEnter()
        {
            base.OnStateEnter();
            var runtime = Runtime;
            // The BoolParameter object is assigned directly below, which compiles only through its
            // conversion to bool.
            if(runtime.Target != null && runtime.Target is HorseController)
            {
                (runtime.Target as HorseController).IsInteractable = enable;
            }
        }
    }
}
