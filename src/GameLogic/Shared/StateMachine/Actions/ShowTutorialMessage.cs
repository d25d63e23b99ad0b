/*
 * Shows a localized tutorial message on state entry and, when waitForFinish is set, keeps the
 * action unfinished until the message's completion callback runs. Meanwhile a coroutine shows a
 * pointing finger after a configurable delay. The completion callback kills that coroutine and
 * hides the finger, so a finished message never leaves the finger on screen, whether or not the
 * delay had already passed.
 */
using System.Collections;
using HorseHotel.UI.Dialogs;
using elbeRo.Attributes;
using elbeRo.General;
using elbeRo.Singleton;
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions
{
    [AddComponentMenu("HorseHotel/Shared/UI/Show Tutorial Message")]
    public sealed class ShowTutorialMessage : AbstractSharedAction
    {
        [SerializeField] private FloatParameter time = -1f;
        [SerializeField][LocalizedString] private string message;
        [SerializeField] private bool sound = true;
        [SerializeField] private bool cancelPrevious = true;
        [SerializeField] private bool waitForFinish = true;
        [SerializeField] private FloatParameter showFingerAfterSeconds = 3f;
        
        private elbeRo.General.Coroutine waitForFinishCoroutine;
        
        public override void OnStateEnter()
        {
            base.OnStateEnter();
            // With waitForFinish off, the action reports finished at once, so a WaitForFinish
            // transition does not wait for the message.
            IsFinished = !waitForFinish;
            MonoBehaviourSingleton<UITutorialMessage>.Instance.
                Show(message, true, time.Value,sound,cancelPrevious, () =>
                {
                    if (waitForFinish)
                    {
                        if (waitForFinishCoroutine != null)
                        {
                            waitForFinishCoroutine.KillCoroutine();
                            waitForFinishCoroutine = null;
                        }
                        MonoBehaviourSingleton<UITutorialMessage>.Instance.ToggleTutorialMessageFinger(false);
                        IsFinished = true;
                    }
                    else
                    {
                        IsFinished = true;
                    }
                });
            
            // The coroutine is started only when waiting, which matches the callback stopping it
            // only in that branch.
            if (waitForFinish)
                waitForFinishCoroutine = elbeRo.General.Coroutine.Create(WaitToDisplayFinger());
        }

        private IEnumerator WaitToDisplayFinger()
        {
            yield return new WaitForSeconds(showFingerAfterSeconds.Value);
            MonoBehaviourSingleton<UITutorialMessage>.Instance.ToggleTutorialMessageFinger(true);
        }
    }
}
