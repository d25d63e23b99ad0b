/*
 * Shows the shared countdown dialog for a configured length and can hold the state until the
 * countdown calls back. IsFinished is what the state machine checks: it starts true when
 * waitTillFinished is off, so the state may move on at once while the dialog keeps counting, and
 * HandleFinish sets it true when the dialog reports completion.
 */
using elbeRo.StateMachine.Parameters;
using elbeRo.UI.Window;
using elbeRo.Singleton;
using UnityEngine;
using HorseHotel.GameLogic.Shared;
using HorseHotel.GameLogic.Shared.StateMachine.Actions;
using HorseHotel.UI.Dialogs;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Minigames
{
    [AddComponentMenu("HorseHotel/Minigame/Show Countdown Dialog")]
    public sealed class ShowCountdownDialog : AbstractSharedAction
    {
        // -------------------------------------------
        // Serialized Parameters
        // -------------------------------------------
        [SerializeField]
        private IntParameter countdownLength;

        [SerializeField]
        private bool waitTillFinished;

        // -------------------------------------------
        // State
        // -------------------------------------------
        public override void OnStateEnter()
        {
            base.OnStateEnter();

            IsFinished = !waitTillFinished;

            MonoBehaviourSingleton<UICountdownDialog>.Instance.Show(() =>
            {
                HandleFinish();
            }, countdownLength.Value);
        }

        // -------------------------------------------
        // Callback
        // -------------------------------------------
        private void HandleFinish()
        {
            // When the action did not wait, IsFinished is already true and this assignment changes
            // nothing.
            IsFinished = true;
            Debug.Log("Countdown is finished");
        }
    }
}
