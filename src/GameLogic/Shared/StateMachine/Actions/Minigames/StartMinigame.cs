/*
 * Starts the configured minigame on the horse stored in targetRecord. When waitForMinigameFinish
 * is set, it keeps the state unfinished until that minigame stops. OnStateEnter subscribes
 * HandleMinigameStopped to MinigameRuntimeManager.OnMinigameStopped after starting, and
 * OnStateExit removes the subscription, so the handler listens only while the state runs.
 */
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Minigames;
using HorseHotel.GameLogic.Minigames.StateMachine;
using elbeRo.Serialization;
using elbeRo.StateMachine.Parameters;


using UnityEngine;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.Minigames {
    [AddComponentMenu("HorseHotel/Shared/Minigames/Start")]
    public sealed class StartMinigame : AbstractSharedAction {
        #region Fields
        [SerializeField]
        private ObjectParameter minigame;
        [SerializeField]
        private InstanceParameter targetRecord;
        [SerializeField]
        private bool waitForMinigameFinish;
        #endregion

        #region Methods
        public override void OnStateEnter() {
            base.OnStateEnter();
            // Without waiting, the state is finished at once; with waiting, it stays unfinished
            // until HandleMinigameStopped sets the flag.
            IsFinished = !waitForMinigameFinish;
            
            IMinigameTarget target = null;
            if(targetRecord.Value is HorseRecord) {
                HorseRecord horse = targetRecord.Value as HorseRecord;
                if (horse) {
                    target = horse.Controller;
                }
            }
            
            if (target != null) {
                MinigameRuntimeManager.StartMinigame(minigame.Value as MinigameSettings, target);
                MinigameRuntimeManager.OnMinigameStopped += HandleMinigameStopped;
            } else {
                // No minigame starts and no handler is added here, so IsFinished keeps the value
                // set above.
                Debug.LogWarning("The specified parameter is not a valid minigame target!");
            }
        }

        public override void OnStateExit() {
            base.OnStateExit();

            MinigameRuntimeManager.OnMinigameStopped -= HandleMinigameStopped;
        }

        private void HandleMinigameStopped(MinigameRuntime minigame) {
            // Compares the stopped runtime's settings to the configured minigame by Id.
            if (minigame.MinigameSettingsInstance.Id == (this.minigame.Value as MinigameSettings).Id) {
                IsFinished = true;
            }
        }
        #endregion
    }
}
