/*
 * Plays a swipe gesture of the tutorial finger from a start object to a target on entry. It passes
 * the angle, time, iteration count and whether to use the targets' centers. When waitForFinish is
 * set, the action stays unfinished until the finger's activation-completed event arrives.
 */
using elbeRo.UI.Window;
using UnityEngine;
using elbeRo.Singleton;
using UnityEngine.Events;
using elbeRo.StateMachine.Parameters;
using HorseHotel.UI.Dialogs;

namespace HorseHotel.GameLogic.World.Tutorial.Actions
{
    [AddComponentMenu("HorseHotel/Tutorial/Show Swipe Finger")]
    public sealed class ShowSwipeFinger : AbstractTutorialAction
    {
        [SerializeField] private GameObjectParameter start;
        [SerializeField] private GameObjectParameter target;
        [SerializeField] private bool waitForFinish = false; 
        [SerializeField] private float angle = 34f;
        [SerializeField] private float time = 1f;
        [SerializeField] private int iterations = -1; 
        [SerializeField] private bool useTargetsCenter = true; 
        public override void OnStateEnter()
        {
            base.OnStateEnter();
            IsFinished = !waitForFinish;
            // The handler is removed before it is added, so a repeated entry never leaves it
            // subscribed twice; OnStateExit removes it again.
            MonoBehaviourSingleton<UITutorialFinger>.Instance.OnActivationCompleted -= HandleActivationCompletedEvent;
            MonoBehaviourSingleton<UITutorialFinger>.Instance.OnActivationCompleted += HandleActivationCompletedEvent;
            MonoBehaviourSingleton<UITutorialFinger>.Instance.ShowSwipe(start, target, angle,time, iterations, useTargetsCenter);
        }
        
        public override void OnStateExit()
        {
            base.OnStateExit();
            MonoBehaviourSingleton<UITutorialFinger>.Instance.OnActivationCompleted -= HandleActivationCompletedEvent;
        }

        private void HandleActivationCompletedEvent(IWindow window)
        {
            IsFinished = true;
        }
    }
}
