/*
 * On entry, turns the minigame starter collider of the stable minigame menu on or off according to
 * the bool parameter, which controls whether a minigame can be started from the stable there.
 */
using HorseHotel.UI.Menus.MinigameStable;
using elbeRo.StateMachine.Parameters;
using UnityEngine;
using HorseHotel.GameLogic.World.Tutorial.Actions;

namespace HorseHotel.GameLogic.Shared.Tutorial.Actions
{
    [AddComponentMenu("HorseHotel/Shared/Tutorials/Set Stable Colliders Interactable")]
    public sealed class SetStableCollidersInteractable : AbstractTutorialAction
    {
        [SerializeField] private BoolParameter interactable;
                
        public override void OnStateEnter()
        {
            base.OnStateEnter();
            UIMinigameStable.Instance.SetActiveMinigameStarterCollider(interactable.Value);
        }
    }
}
