/*
 * Shows the current lunge trick on the lunge minigame UI and collects the precision of each
 * body-part click into a fresh list of floats. Each state entry replaces the list, so earlier
 * results are dropped; the UI calls HandleBodyPartClicked for each click, which appends to
 * whatever list the parameter holds at that moment.
 */
using System.Collections.Generic;
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Minigames.Lunge;
using HorseHotel.GameLogic.Minigames.StateMachine;
using HorseHotel.GameLogic.Minigames.StateMachine.Actions;
using elbeRo.StateMachine.Parameters;
using HorseHotel.UI.Menus;
using HorseHotel.UI.Menus.MinigameLunge;
using UnityEngine;

namespace HorseHotel
{
    [AddComponentMenu("HorseHotel/Minigame/Lunge/Play Lunge Trick Input Animation")]
    public class PlayLungeTrickInputAnimation : AbstractAction
    {
        // -------------------------------------------
        // Serialized Variables
        // -------------------------------------------
        [SerializeField]
        private GameObjectParameter horseAgent;

        [SerializeField]
        private InstanceParameter currentTrick;

        [SerializeField]
        private InstanceParameter outputPrecisionList;

        // -------------------------------------------
        // State
        // -------------------------------------------
        public override void OnStateEnter()
        {
            base.OnStateEnter();
            outputPrecisionList.Value = new List<float>();
            // The horse agent GameObject supplies its AbstractHorseAgent component, and the
            // handler is passed along so the UI can report clicks back.
            UIMinigameLunge.Instance.DisplayCurrentLungeTrick(horseAgent.Value.GetComponent<AbstractHorseAgent>(), currentTrick.Value as LungeTrickSettings, HandleBodyPartClicked);
        }

        // -------------------------------------------
        // Handler
        // -------------------------------------------
        private void HandleBodyPartClicked(UILungeTrickInputSignifier signifier, float precision)
        {
            var outputList = outputPrecisionList.Value as List<float>;
            // Precisions are appended in click order; the signifier argument is not used here.
            outputList.Add(precision);
        }

    }

}
