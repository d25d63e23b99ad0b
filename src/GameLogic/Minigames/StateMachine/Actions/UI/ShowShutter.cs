/*
 * Shows or hides the shutter mask overlay and, when waitForFinish is true, keeps the state open
 * until the mask reports that its show or hide has completed. Both branches follow one rule:
 * IsFinished starts as the opposite of waitForFinish and the completion callback sets it true.
 */
using HorseHotel.GameLogic.World.Tutorial.Actions;
using HorseHotel.UI.Dialogs;
using elbeRo.Singleton;
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.UI
{
    [AddComponentMenu("HorseHotel/UI/Show Shutter")]
    public class ShowShutter : AbstractAction, ITutorialStateMachineAction
    {
        [SerializeField]
        private bool show = true;

        [SerializeField]
        private bool waitForFinish = true;

        public override void OnStateEnter()
        {
            base.OnStateEnter();
            IsFinished = !waitForFinish;

            if (show)
            {
                MonoBehaviourSingleton<UIShutterMask>.Instance.Show(null, () =>
                {
                    IsFinished = true;
                }, true);
            }
            else
            {
                MonoBehaviourSingleton<UIShutterMask>.Instance.Hide(() =>
                {
                    IsFinished = true;
                });
            }
        }
    }
}
