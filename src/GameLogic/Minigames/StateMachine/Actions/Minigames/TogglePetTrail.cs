/*
 * Switches the pet trail of the petting minigame UI on or off on state entry, writing the enable
 * parameter into PetTrailActivated on the UIMinigamePet singleton.
 */
using elbeRo.StateMachine.Parameters;
using HorseHotel.GameLogic.Minigames.StateMachine;
using HorseHotel.GameLogic.Minigames.StateMachine.Actions;
using HorseHotel.UI.Menus;
using HorseHotel.UI.Menus.MinigamePet;
using UnityEngine;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Minigames
{
    [AddComponentMenu("HorseHotel/Minigame/Toggle Pet Trail")]
    public sealed class TogglePetTrail : AbstractAction
    {
        [SerializeField]
        private BoolParameter enable;

        public override void OnStateEnter()
        {
            base.OnStateEnter();
            UIMinigamePet.Instance.PetTrailActivated = enable.Value;
        }
    }
}
