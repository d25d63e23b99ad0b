/*
 * Switches the pet effect of the petting minigame UI on or off on state entry by writing the
 * enable parameter into the UIMinigamePet singleton's PetEffectActivated property.
 */
using elbeRo.StateMachine.Parameters;
using UnityEngine;
using HorseHotel.GameLogic.Minigames.StateMachine;
using HorseHotel.GameLogic.Minigames.StateMachine.Actions;
using HorseHotel.UI.Menus;
using HorseHotel.UI.Menus.MinigamePet;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Minigames
{

    [AddComponentMenu("HorseHotel/Minigame/Toggle Pet Effect")]
    public sealed class TogglePetEffect : AbstractAction
    {
        [SerializeField]
        private BoolParameter enable;

        public override void OnStateEnter()
        {
            base.OnStateEnter();
            UIMinigamePet.Instance.PetEffectActivated = enable.Value;
        }
    }
}
